/*
 * Abstract contract for an ad network: subclasses implement setup, showing interstitial and
 * rewarded ads, and readiness checks.
 */
using System;
using UnityEngine;

namespace AdvertisingPack
{
    public abstract class AdNetworkBase
    {
        /// <summary>
        /// Public delegate fields that callers assign for ad event callbacks; this base class
        /// declares them but never invokes them.
        /// </summary>
        public Action OnInterstitialImpression;
        public Action OnInterstitialFinished;
        
        public Action OnRewardedVideoImpression;
        public Action OnRewardedVideoSuccess;
        public Action OnRewardedVideoClosed;

        public abstract void Init();

        public abstract void ShowInterstitial();
        public abstract void ShowRewardedVideo();

        public abstract bool IsInterstitialReady();
        public abstract bool IsRewardedVideoReady();
    }
}
