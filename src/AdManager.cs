using System;
using UnityEngine.Advertisements;

public class AdManager : SingletonPrefab<AdManager>
{
    public string rewardedPlacementId = "rewardedVideo";

    /// <summary>
    /// A finished view runs onRewarded. A skipped or failed view, or no ad ready, runs onNotRewarded.
    /// </summary>
    public void ShowVideoRewarded(Action onRewarded, Action onNotRewarded)
    {
        if (!Advertisement.IsReady(rewardedPlacementId))
        {
            onNotRewarded();
            return;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = delegate (ShowResult result)
        {
            if (result == ShowResult.Finished)
            {
                onRewarded();
            }
            else
            {
                onNotRewarded();
            }
        };
        Advertisement.Show(rewardedPlacementId, options);
    }
}
