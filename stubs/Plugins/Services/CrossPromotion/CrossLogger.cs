// Stand-in for the cross-promotion service: its log.
using UnityEngine;

namespace MTK.Services.CrossPromotion
{
    /// <summary>The service's log: a tag and the message parts.</summary>
    public static class CrossLogger
    {
        public static void LogInfoMsg(string tag, params string[] parts)
        {
            Debug.Log("[" + tag + "] " + string.Concat(parts));
        }

        public static void LogErrorMsg(string tag, params string[] parts)
        {
            Debug.LogError("[" + tag + "] " + string.Concat(parts));
        }
    }
}
