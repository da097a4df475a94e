/*
 * Tests the SDK wrappers: analytics events of a keyed session, the audience plugin starting on an
 * event bus message, listener removal on the bus, and the Android wrapper with its listener
 * raising events. Keys exist only after Play.Load with keys set to true, so the keyless loads
 * check that nothing starts or prints.
 */
using System;
using System.Reflection;
using Alvilin;
using Alvilin.Android;
using Xunit;

public class SdkTests
{
	[Fact]
	public void AnalyticsLogEventsOfAKeyedSession()
	{
		Play.Load("Game", keys: true);
		var analytics = FlurryAnalyticsBootstrap.Instance;
		Assert.True(analytics.CheckFlurrySession());
		string output = Play.Output(() =>
		{
			analytics.pSetEventNameKeyVal("Shop", "item", "pan");
			analytics.pSetEventKeyVal("coins", "5");
			analytics.pBeginTimedEvent("Round");
			// Two seconds of frames between begin and end give "ended after 2 s".
			UnityEngine.Engine.Frame(2f);
			analytics.pEndTimedEvent("Round");
		});
		Assert.Contains("Analytics: Shop [item, pan]", output);
		Assert.Contains("Analytics: coins [coins, 5]", output);
		Assert.Contains("Analytics: Round started", output);
		Assert.Contains("Analytics: Round ended after 2 s", output);

		// Reloaded without keys, there is no session and events print nothing.
		Play.Load("Game");
		analytics = FlurryAnalyticsBootstrap.Instance;
		Assert.False(analytics.CheckFlurrySession());
		Assert.Empty(Play.Output(() => analytics.pSetEventStr("Nothing")));
	}

	[Fact]
	public void OneAudienceStartsOnceWhenAgeDependentPluginsStart()
	{
		// The start count before this test's first keyed load is the baseline, since earlier tests
		// may already have printed starts.
		string before = Play.Run("EventBus.DispatchEvent StartAgeDependentPlugins");
		Play.Load("Menu");
		// Without keys the dispatch prints the same as before.
		Assert.Equal(before, Play.Run("EventBus.DispatchEvent StartAgeDependentPlugins"));
		Play.Load("Menu", keys: true);
		string after = Play.Run("EventBus.DispatchEvent StartAgeDependentPlugins");
		Assert.Equal(Play.Count(before, "OneAudience started") + 1, Play.Count(after, "OneAudience started with key audience-key"));

		var start = UnityEngine.Object.FindObjectOfType<OneAudienceStart>();
		// Running Awake again by reflection does not start the plugin a second time.
		typeof(OneAudienceStart).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(start, null);
		Assert.Equal(after, Play.Run("EventBus.DispatchEvent StartAgeDependentPlugins"));

		string output = Play.Output(() => { OneAudienceStart.OptOut(); OneAudienceStart.SetEmailAddress("cook@example.com"); });
		Assert.Contains("OneAudience opted out", output);
		Assert.Contains("OneAudience e-mail cook@example.com", output);
	}

	[Fact]
	public void ARemovedListenerIsNotCalled()
	{
		int calls = 0;
		Action listener = () => calls++;
		EventBus.AddEventListener("Test", listener);
		EventBus.DispatchEvent("Test");
		EventBus.RemoveEventListener("Test", listener);
		EventBus.DispatchEvent("Test");
		Assert.Equal(1, calls);
	}

	[Fact]
	public void AlvilinInitialisesAndTheJavaListenerRaisesItsEvents()
	{
		// The static call prints "Initializing null sdk." when run here.
		Assert.Contains("Initializing null sdk.", Play.Run("AlvilinSDK.InitializeWithApiKey key"));

		var sdk = new AndroidAlvilinSDK();
		Assert.Contains("initializeWithApiKey(android-key)", Play.Output(() => sdk.InitializeWithApiKey("android-key")));
		bool initialized = false;
		string error = null;
		sdk.Initialized += (sender, e) => initialized = true;
		sdk.FailedToInitialize += (sender, e) => error = e.ErrorMessage;
		var listener = new AndroidAlvilinListener(sdk);
		// The listener's callbacks raise the wrapper's events, passing on the error message.
		listener.initialized();
		listener.failedToInitialize("no network");
		Assert.True(initialized);
		Assert.Equal("no network", error);
	}
}
