/*
 * Gates Unity console logging behind a static Enabled switch set through Setup, and keeps
 * exceptions thrown while logging from reaching callers. The lower-case methods and
 * DebugLogEnabled forward straight to the Google Play Games logger regardless of that switch.
 */
using System;
using UnityEngine;

public class Logger {
    /// <summary>
    /// Defaults to true, so messages appear until Setup(false) is called.
    /// </summary>
    static bool Enabled = true;
    public static void Setup(bool val) {
        Enabled = val;
    }

    public static void Exception(Exception ex) {
        if (!Enabled) return;

        try {
            Debug.LogException(ex);
        } catch (Exception unityException) {
            Debug.LogException(unityException);
        }
    }

    public static void Warn(object message) {
        if (!Enabled) return;

        // A null message makes ToString throw a NullReferenceException. It is caught here and
        // reported through Debug.LogException instead of reaching the caller.
        try {
            Debug.LogWarning(message.ToString());
        } catch (Exception unityException) {
            Debug.LogException(unityException);
        }
    }

    public static void Log(object message) {
        if (!Enabled) return;

        try {
            Debug.Log(message.ToString());
        } catch (Exception unityException) {
            Debug.LogException(unityException);
        }
    }

    public static void w(string msg) {
        GooglePlayGames.OurUtils.Logger.w(msg);
    }

    public static void d(string msg) {
        GooglePlayGames.OurUtils.Logger.d(msg);
    }

    public static void e(string msg) {
        GooglePlayGames.OurUtils.Logger.e(msg);
    }

    public static bool DebugLogEnabled {
        get {
            return GooglePlayGames.OurUtils.Logger.DebugLogEnabled;
        }
        set {
            GooglePlayGames.OurUtils.Logger.DebugLogEnabled = value;
        }
    }

    public static string describe(byte[] b)
    {
        return GooglePlayGames.OurUtils.Logger.describe(b);
    }
}
