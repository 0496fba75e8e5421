// Stand-in for the Bugly crash-reporting SDK: it keeps the app id and writes unhandled exceptions to
// the log.
using System;
using UnityEngine;

public static class BuglyAgent
{
    private static string appId;

    public static void InitWithAppId(string id)
    {
        appId = id;
    }

    public static void EnableExceptionHandler()
    {
        AppDomain.CurrentDomain.UnhandledException -= Report;
        AppDomain.CurrentDomain.UnhandledException += Report;
    }

    private static void Report(object sender, UnhandledExceptionEventArgs e)
    {
        Debug.LogError("[crash report, app " + appId + "] " + e.ExceptionObject);
    }
}
