// Stand-in for Unity's ad service (UnityEngine.Advertisements): always ready; showing a rewarded
// video plays nothing, prints that it was shown and reports it watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady()
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Ad: rewarded video shown (" + placementId + ")");
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
