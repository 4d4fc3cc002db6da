using System;

/// <summary>
/// A value that LocalizeDataBind puts into a localized text's {0}, {1}… slots. The default kind
/// binds the text set on it in the inspector; other kinds override BindData to bind game data.
/// </summary>
[Serializable]
public class DefaultDataType
{
	public string data = string.Empty;

	public virtual string BindData()
	{
		return data;
	}
}
