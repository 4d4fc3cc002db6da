using System.Text.Json;

/// <summary>
/// Debug helper that writes a value (arrays, lists, dictionaries, numbers, strings) as JSON, on
/// one line or indented over several.
/// </summary>
public static class PrettyPrint
{
	public static string printJSON(object value, bool multiline)
	{
		return JsonSerializer.Serialize(value, new JsonSerializerOptions { WriteIndented = multiline });
	}
}
