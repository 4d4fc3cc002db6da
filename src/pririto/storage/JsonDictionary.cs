using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace pririto.storage
{
	/// <summary>
	/// A typed view of one JSON object (as MiniJSON parses it, or as the game builds it): each getter
	/// reads a key as the type asked for, whatever type the value was stored as, and falls back to
	/// its default when the key is absent or unreadable. A null object reads as an empty one.
	/// </summary>
	public class JsonDictionary
	{
		public static readonly DateTime UnixTimeZero = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		private IDictionary data;

		public JsonDictionary()
		{
			data = new Dictionary<string, object>();
		}

		public JsonDictionary(IDictionary data)
		{
			this.data = data != null ? data : new Dictionary<string, object>();
		}

		public void Add(string key, object value)
		{
			data[key] = value;
		}

		public IDictionary getData()
		{
			return data;
		}

		public string getString(string key, string defaultValue = null)
		{
			if (!data.Contains(key) || data[key] == null)
			{
				return defaultValue;
			}
			return Convert.ToString(data[key], CultureInfo.InvariantCulture);
		}

		public int getInt(string key, int defaultValue = 0)
		{
			double number;
			return getNumber(key, out number) ? (int)number : defaultValue;
		}

		public float getFloat(string key, float defaultValue)
		{
			double number;
			return getNumber(key, out number) ? (float)number : defaultValue;
		}

		public bool getBool(string key, bool defaultValue = false)
		{
			if (!data.Contains(key) || data[key] == null)
			{
				return defaultValue;
			}
			bool flag;
			if (bool.TryParse(data[key].ToString(), out flag))
			{
				return flag;
			}
			double number;
			return getNumber(key, out number) ? number != 0 : defaultValue;
		}

		public List<object> getList(string key)
		{
			IList list = data.Contains(key) ? data[key] as IList : null;
			if (list == null)
			{
				return null;
			}
			return list as List<object> ?? new List<object>(System.Linq.Enumerable.Cast<object>(list));
		}

		private bool getNumber(string key, out double number)
		{
			number = 0;
			if (!data.Contains(key) || data[key] == null)
			{
				return false;
			}
			object value = data[key];
			if (value is bool)
			{
				number = (bool)value ? 1 : 0;
				return true;
			}
			return double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out number);
		}
	}
}
