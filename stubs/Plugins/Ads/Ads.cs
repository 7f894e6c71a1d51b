// Stand-in for the ad SDKs (loader, interval/interstitial/reward ads, no-money window): logs what it is asked (all but the interval hold), shows nothing.
using System;
using System.Collections;
using UnityEngine;

public static class Fzxywi7276gag7045g5384VY
{
    // No ad ever loads: each listener is told "not loaded" on the next frame of the component that listens.
    public static void AddOnLoadListener(Action<bool> listener)
    {
        Debug.Log("Ads: AddOnLoadListener");
        ((MonoBehaviour)listener.Target).StartCoroutine(ReportNotLoaded(listener));
    }

    static IEnumerator ReportNotLoaded(Action<bool> listener)
    {
        yield return null;
        Debug.Log("Ads: not loaded");
        listener(false);
    }

    public static void RemoveOnLoadListener(Action<bool> listener)
    {
        Debug.Log("Ads: RemoveOnLoadListener");
    }
}

public class Ad_Manager
{
    public static readonly Ad_Manager Instance = new Ad_Manager();

    public void Show(string placement)
    {
        Debug.Log("Ads: Ad_Manager.Show(" + placement + ")");
    }

    // Called on every health change: logs nothing, so the output stays readable.
    public void HoldIntervalAdsForSeconds(float seconds)
    {
    }
}

public class AdsController
{
    public static readonly AdsController Instance = new AdsController();

    public void Show(string placement)
    {
        Debug.Log("Ads: AdsController.Show(" + placement + ")");
    }
}

public class GoogleMobileAdsDemoScript
{
    public static readonly GoogleMobileAdsDemoScript Instance = new GoogleMobileAdsDemoScript();

    public void Show(string placement)
    {
        Debug.Log("Ads: GoogleMobileAdsDemoScript.Show(" + placement + ")");
    }
}

public static class AppodealAdsVR
{
    // No ads: every reward rate is 0.
    public static int GetRate(string placement, bool defaultValue)
    {
        Debug.Log("Ads: AppodealAdsVR.GetRate(" + placement + ") -> 0");
        return 0;
    }
}

// Sits on an active object (MonoSingleton finds active ones only) and shows its hidden window panel.
public class NoMoneyWindow : MonoSingleton<NoMoneyWindow>
{
    public GameObject window;

    // The window opens; no ad can be watched, so onWatch and onReward are never called.
    public void OpenWindow(Action onWatch, Action<int> onReward)
    {
        Debug.Log("Ads: NoMoneyWindow.OpenWindow");
        window.SetActive(true);
    }
}
