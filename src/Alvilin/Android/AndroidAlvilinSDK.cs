using UnityEngine;

namespace Alvilin.Android
{
	/// <summary>
	/// Helper class for Alvilin's Android SDK.  You shouldn't be interfacing directly with
	/// this class, it will interact behind the scenes to handle Alvilin SDK work on Android.
	/// </summary>
	class AndroidAlvilinSDK : BaseAlvilinSDK
	{
		private const string ALVILIN_SDK_WRAPPER_PATH = "com.tutelatechnologies.unitywrapper.AlvilinSDKWrapper";

		//Reference to the Java object that interfaces with the Android SDK itself.
		private AndroidJavaObject sdk;

		public AndroidAlvilinSDK () : base()
		{
			// The listener wraps this instance, so success or failure reported by the Java wrapper
			// raises this object's events.
			this.sdk = new AndroidJavaObject (ALVILIN_SDK_WRAPPER_PATH, new AndroidAlvilinListener(this));
		}

		public override void InitializeWithApiKey(string apiKey)
		{
			// The method name string must match the Java wrapper's method. A mismatch is only
			// detected at run time.
			this.sdk.Call ("initializeWithApiKey", apiKey);
		}
	}
}
