using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// What the server is told about the device. The device side is not present on this platform: the
/// model, advertising id and push token are unknown (empty); the rest comes from the running system.
/// </summary>
public class DeviceProperties
{
	public static string MacAddress
	{
		get { return DeviceIdPlugin.GetMacAddress(); }
	}

	public static string DeviceModel
	{
		get { return string.Empty; }
	}

	public static string OSVersion
	{
		get { return Environment.OSVersion.VersionString; }
	}

	public static string LanguageCode
	{
		get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName; }
	}

	public static string Platform
	{
		get { return Application.platform.ToString(); }
	}

	public static string Idfa
	{
		get { return string.Empty; }
	}

	public static string notificationToken
	{
		get { return string.Empty; }
	}
}
