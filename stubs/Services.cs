// Stand-ins for outside services and assets, not rebuilt: the ConsoliAds ad service, the
// GoogleAnalyticsV4 component (each prints what it would show or log), and the namespaces of
// the curved-world shader asset and of GameCenter, which the scripts import but do not use.
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public void ShowInterstitial(int placeIndex) { Debug.Log("ad: interstitial " + placeIndex); }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title) { Debug.Log("analytics: screen " + title); }
    public void StartSession() { Debug.Log("analytics: session started"); }
}

// A namespace with no type is not exported, so each holds one empty marker.
namespace VacuumShaders.CurvedWorld { internal static class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms.GameCenter { internal static class NamespaceMarker { } }
