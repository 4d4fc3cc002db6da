// Stands in for MiniJSON: Json.Deserialize reads JSON text into Dictionary<string, object>,
// List<object>, long, double, string, bool and null (System.Text.Json does the reading; text that
// is not JSON gives null); Json.Serialize writes such values (and other dictionaries, lists,
// numbers) back as JSON text; anything else is written as its ToString() text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
					return Read(document.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Read(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> table = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
						table[property.Name] = Read(property.Value);
					return table;
				case JsonValueKind.Array:
					List<object> array = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
						array.Add(Read(item));
					return array;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long whole;
					string raw = element.GetRawText();
					// MiniJSON reads a number with no '.' as a long, giving 0 when it has an
					// exponent or overflows; here those become doubles.
					if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole))
						return whole;
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
			}
			return null;
		}

		public static string Serialize(object obj)
		{
			StringBuilder builder = new StringBuilder();
			Write(builder, obj);
			return builder.ToString();
		}

		static void Write(StringBuilder builder, object value)
		{
			if (value == null)
				builder.Append("null");
			else if (value is string || value is char)
				WriteString(builder, value.ToString());
			else if (value is bool)
				builder.Append((bool)value ? "true" : "false");
			else if (value is IDictionary)
			{
				IDictionary table = (IDictionary)value;
				builder.Append('{');
				bool first = true;
				foreach (DictionaryEntry entry in table)
				{
					if (!first)
						builder.Append(',');
					first = false;
					WriteString(builder, entry.Key.ToString());
					builder.Append(':');
					Write(builder, entry.Value);
				}
				builder.Append('}');
			}
			else if (value is IEnumerable)
			{
				builder.Append('[');
				bool first = true;
				foreach (object item in (IEnumerable)value)
				{
					if (!first)
						builder.Append(',');
					first = false;
					Write(builder, item);
				}
				builder.Append(']');
			}
			else if (value is float)
				builder.Append(((float)value).ToString("R", CultureInfo.InvariantCulture));
			else if (value is double || value is decimal)
				builder.Append(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
			else if (IsWhole(value))
				builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			else
				WriteString(builder, value.ToString());
		}

		static bool IsWhole(object value)
		{
			return value is int || value is long || value is short || value is byte || value is sbyte || value is uint || value is ulong || value is ushort;
		}

		static void WriteString(StringBuilder builder, string text)
		{
			builder.Append('"');
			foreach (char c in text)
			{
				switch (c)
				{
					case '"': builder.Append("\\\""); break;
					case '\\': builder.Append("\\\\"); break;
					case '\b': builder.Append("\\b"); break;
					case '\f': builder.Append("\\f"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					case '\t': builder.Append("\\t"); break;
					default:
						if (c < ' ')
							builder.Append("\\u").Append(((int)c).ToString("x4"));
						else
							builder.Append(c);
						break;
				}
			}
			builder.Append('"');
		}
	}
}
