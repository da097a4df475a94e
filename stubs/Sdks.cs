// Stand-ins for the outside SDKs that the project's scripts call, with only the members they
// call: OneAudience's plugin, the cloud-save service (Amazon), the publisher SDK's generated
// configuration (SdkConfiguration) and the ad SDK (FyberPlugin). No service is reached.
using System;
using System.IO;
using AdvertisingPack;
using UnityEngine;

/// <summary>
/// Each call is written to the console; there is no OneAudience server.
/// </summary>
public class OneAudienceUnity : MonoBehaviour
{
	public void init(string appKey)
	{
		Debug.Log("OneAudience started with key " + appKey);
	}

	public void optout()
	{
		Debug.Log("OneAudience opted out");
	}

	public void setEmailAddress(string email)
	{
		Debug.Log("OneAudience e-mail " + email);
	}
}

/// <summary>
/// The cloud-save service loads the player's data into PlayerPrefs. There is no cloud here, so
/// each listener is answered at once with true and none is kept.
/// </summary>
public static class Amazon
{
	public static void AddOnLoadListener(Action<bool> listener)
	{
		listener(true);
	}

	public static void RemoveOnLoadListener(Action<bool> listener)
	{
	}
}

namespace SdkConfiguration
{
	public static class SDKInfo
	{
		/// <summary>
		/// The key written for the id in sdk-keys.txt beside the program (lines id=key), else an
		/// empty string. The ids stay as they are.
		/// </summary>
		public static string GetKey(string id)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "sdk-keys.txt");
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					string[] pair = line.Split('=', 2);
					if (pair.Length == 2 && pair[0].Trim() == id)
						return pair[1].Trim();
				}
			}
			return string.Empty;
		}
	}

	public static class CDQdCPUp2702jR7662w8011u
	{
		public const string bundleIdentifier = "com.placeholder.restaurant";
	}
}

namespace FyberPlugin
{
	/// <summary>
	/// No ad is fetched: once initialised, an ad is ready and showing it only raises the callbacks.
	/// </summary>
	public class FyberAdNetwork : AdNetworkBase
	{
		bool ready;

		public override void Init()
		{
			ready = true;
		}

		public override bool IsInterstitialReady()
		{
			return ready;
		}

		public override bool IsRewardedVideoReady()
		{
			return ready;
		}

		public override void ShowInterstitial()
		{
			Debug.Log("Ad: interstitial shown");
			OnInterstitialImpression?.Invoke();
			OnInterstitialFinished?.Invoke();
		}

		public override void ShowRewardedVideo()
		{
			Debug.Log("Ad: rewarded video shown");
			OnRewardedVideoImpression?.Invoke();
			OnRewardedVideoSuccess?.Invoke();
			OnRewardedVideoClosed?.Invoke();
		}
	}
}
