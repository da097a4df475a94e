using UnityEngine;

namespace Alvilin.Null
{
	/// <summary>
	/// 'Null Implementation' of the Alvilin SDK.  Used for all non-mobile platforms
	/// that the Unity SDK can be built for, so Android & iOS SDK libraries don't need
	/// to be imported.
	/// </summary>
	class NullSDK : BaseAlvilinSDK
	{
		public NullSDK() : base() { }

		public override void InitializeWithApiKey(string apiKey)
		{
			// This stub never raises Initialized or FailedToInitialize, so code waiting on either
			// event receives nothing.
			Debug.Log ("Initializing null sdk.");
		}
	}
}
