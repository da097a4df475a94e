using System;

namespace Alvilin
{
	public interface IAlvilinSDK
	{
		event EventHandler Initialized;
		event EventHandler<FailedToInitializeEventArgs> FailedToInitialize;

		void InitializeWithApiKey(string apiKey);
	}

	/// <summary>
	/// Creates the SDK for the platform the game is built for, once.
	/// </summary>
	public static class AlvilinSDK
	{
		public static IAlvilinSDK Instance { get; } =
#if UNITY_ANDROID && !UNITY_EDITOR
			new Android.AndroidAlvilinSDK();
#else
			new Null.NullSDK();
#endif
	}
}
