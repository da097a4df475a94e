/*
 * A lazily created singleton around one ad network. The first read of Instance builds and
 * initialises the network. Show plays an interstitial only when the network reports one ready and
 * otherwise does nothing.
 */
using AdvertisingPack;
using FyberPlugin;

public class InterstitialAd
{
	private static InterstitialAd instance;

	public static InterstitialAd Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new InterstitialAd();
			}
			return instance;
		}
	}

	private readonly AdNetworkBase network;

	// The network is created and initialised once
	private InterstitialAd()
	{
		network = new FyberAdNetwork();
		network.Init();
	}

	public void Show(string placement)
	{
		if (network.IsInterstitialReady())
		{
			network.ShowInterstitial();
		}
	}
}
