// Stand-in for the Unity Ads package (UnityEngine.Advertisements): an ad is ready and is watched to
// the end. A test may make it not ready, skipped or failed.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        // Not in the package: what a test may change.
        public static bool readyForTest = true;
        public static ShowResult resultForTest = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return readyForTest;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("[ad] " + placementId + ": " + resultForTest);
            showOptions.resultCallback(resultForTest);
        }
    }
}
