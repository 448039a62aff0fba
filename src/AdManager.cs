using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The one ad client of the game. The MainManu scene holds it; the first copy is kept across scene
/// loads and a later copy removes itself.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager instence;

    void Awake()
    {
        if (instence == null)
        {
            instence = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void InitialAds()
    {
        // The base and the battle both ask for this; the service is initialized once. The store's
        // game id is not part of these scripts.
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize("0", false);
        }
    }

    public void ShowInterstitial()
    {
        Advertisement.Show("interstitial");
    }

    public void ShowUnityAd()
    {
        Advertisement.Show("video");
    }
}
