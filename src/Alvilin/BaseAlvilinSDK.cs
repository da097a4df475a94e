using System;

namespace Alvilin
{
	/// <summary>
	/// Base class containing common event and initialization logic for 
	/// all platform specific SDK wrappers (Android, iOS, Null, etc)
	/// </summary>
	abstract class BaseAlvilinSDK : IAlvilinSDK
	{
		#region IAlvilinSDK implementation

		/// <summary>
		/// The empty default delegates mean raising an event never hits a null handler, even with
		/// no subscribers.
		/// </summary>
		public event EventHandler Initialized = delegate {};
		public event EventHandler<FailedToInitializeEventArgs> FailedToInitialize = delegate {};

		public abstract void InitializeWithApiKey(string apiKey);

		#endregion

		internal void OnInitialized()
		{
			this.Initialized(this, EventArgs.Empty);
		}

		/// <summary>
		/// The message is passed through unchanged and may be null or empty.
		/// </summary>
		internal void OnFailedToInitialize(string message)
		{
			this.FailedToInitialize(this, new FailedToInitializeEventArgs { ErrorMessage = message });
		}
	}

	/// <summary>
	/// Small class containing necessary event info for <see cref="Alvilin.BaseAlvilinSDK.FailedToInitialize"/> event.
	/// </summary>
	public class FailedToInitializeEventArgs : EventArgs
	{
		public string ErrorMessage { get; set; }
	}
}
