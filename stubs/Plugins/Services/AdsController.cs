// Stand-in for the ads service: an ad request is recorded, nothing is shown.
using System.Collections.Generic;

namespace MageToolkit.Services.Ads
{
    /// <summary>
    /// Records the placement of every ad the game asks for.
    /// </summary>
    public class AdsController : GlobalSingletonBehaviour<AdsController>
    {
        public List<string> ShownAds = new List<string>();

        public void OnShowUnityAds(string placement)
        {
            ShownAds.Add(placement);
        }
    }
}
