// Stand-ins for the services the game calls, none of which is reached here: the ConsoliAds ad SDK,
// the IAPPlugin store, GA_Analytics, and the SimplePool object pool script. Each call is logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ConsoliSDK
{
	internal static class Sdk { }
}

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds();
	public static event Action onRewardedVideoAdCompletedEvent;

	// No ad network: a rewarded video is ready only when the example's `video ready` says so.
	public bool rewardedVideoReady;

	public void ShowBanner(int index) => Debug.Log("[ConsoliAds] ShowBanner " + index);
	public void HideBanner() => Debug.Log("[ConsoliAds] HideBanner");
	public void hideAllAds() => Debug.Log("[ConsoliAds] hideAllAds");
	public void HideNativeAd() => Debug.Log("[ConsoliAds] HideNativeAd");
	public void ShowInterstitial(int index) => Debug.Log("[ConsoliAds] ShowInterstitial " + index);
	public bool IsRewardedVideoAvailable(int index) => rewardedVideoReady;

	public void ShowRewardedVideo(int index)
	{
		Debug.Log("[ConsoliAds] ShowRewardedVideo " + index);
		if (rewardedVideoReady) onRewardedVideoAdCompletedEvent?.Invoke();
	}
}

// The store always answers unpaid and calls nothing back.
public static class IAPPlugin
{
	public static void BuyProduct(string sku) => Debug.Log("[IAPPlugin] BuyProduct " + sku + ": not paid");
	public static void RestorePurchases() => Debug.Log("[IAPPlugin] RestorePurchases: nothing to restore");
}

public static class GA_Analytics
{
	public static void LogScreen(string screen) => Debug.Log("[GA] screen " + screen);
	public static void LogEvent(string category, string action, int value) => Debug.Log("[GA] event " + category + " " + action + " " + value);
}

public static class SimplePool
{
	static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	// Reuses an inactive copy of the prefab, or makes a new one.
	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		if (!pools.TryGetValue(prefab, out List<GameObject> copies)) pools[prefab] = copies = new List<GameObject>();
		copies.RemoveAll(c => c == null);
		GameObject obj = copies.FirstOrDefault(c => !c.activeSelf);
		if (obj == null)
		{
			obj = UnityEngine.Object.Instantiate(prefab);
			copies.Add(obj);
		}
		obj.transform.localPosition = position;
		obj.transform.localRotation = rotation;
		obj.SetActive(true);
		return obj;
	}

	public static void Despawn(GameObject obj) => obj.SetActive(false);
}
