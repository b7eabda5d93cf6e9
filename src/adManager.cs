/*
 * Keeps this object across scene loads and initializes Unity Ads at start with test mode off.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class adManager : MonoBehaviour
{
    private string GpsId = "YOUR_GAME_ID";
    public static string videoAd = "video";
    public static string rewardedAd = "rewardedVideo";

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        Advertisement.Initialize(GpsId, false);
    }
}
