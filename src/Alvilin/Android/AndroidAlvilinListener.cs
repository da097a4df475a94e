using UnityEngine;

namespace Alvilin.Android
{
	class AndroidAlvilinListener : AndroidJavaProxy
	{
		private const string INITIALIZATION_LISTENER_PATH =
			"com.tutelatechnologies.unitywrapper.InitializationListener";

		//Reference to the managed object, for callbacks.
		private BaseAlvilinSDK sdk;

		/// <summary>
		/// The Android Java Proxy constructor with the provided BaseAlvilinSDK instance.
		/// </summary>
		/// <param name="sdk">The BaseAlvilinSDK object associated with this listener.</param>
		internal AndroidAlvilinListener(BaseAlvilinSDK sdk) : base(INITIALIZATION_LISTENER_PATH)
		{
			this.sdk = sdk;
		}

		/// <summary>
		/// The proxy dispatches Java calls by method name, so these names and signatures must match
		/// the Java InitializationListener interface exactly. Renaming them silently breaks the
		/// callbacks.
		/// </summary>
		public void initialized()
		{
			this.sdk.OnInitialized();
		}

		public void failedToInitialize(string message)
		{
			this.sdk.OnFailedToInitialize(message);
		}
	}
}
