using System;
using UnityEngine;

/// <summary>
/// The device's identity for the server and the game. The device side that would read the
/// platform's ids is not present on this platform, so the device id is generated once ("pc-" and 16
/// hex digits) and kept in PlayerPrefs, the MAC address is the one that platforms report when they
/// hide it, and the advertising id, country and account email are unknown (empty).
/// GetClientVersion is this build's version.
/// </summary>
public class DeviceIdPlugin
{
	public const string CLIENT_VERSION = "1.0.0";
	public const string HIDDEN_MAC_ADDRESS = "02:00:00:00:00:00";
	private const string DEVICE_ID_KEY = "device_id";

	public static string GetDeviceId()
	{
		string id = PlayerPrefs.GetString(DEVICE_ID_KEY, string.Empty);
		if (id == string.Empty)
		{
			id = "pc-" + Guid.NewGuid().ToString("N").Substring(0, 16);
			PlayerPrefs.SetString(DEVICE_ID_KEY, id);
			PlayerPrefs.Save();
		}
		return id;
	}

	public static string GetMacAddress()
	{
		return HIDDEN_MAC_ADDRESS;
	}

	public static string GetClientVersion()
	{
		return CLIENT_VERSION;
	}

	public static string GetGoogleAdId()
	{
		return string.Empty;
	}

	public static string GetCountry()
	{
		return string.Empty;
	}

	public static string GetEmail()
	{
		return string.Empty;
	}
}
