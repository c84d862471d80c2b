using ValleRia.Actions;
using UnityEngine;

// For devs to use if they want a more silent failure instead of prompting the user with an error dialog message.
namespace ZENLALIA.Store
{
    public class SilentFailureStoreActionProvider : FullStoreActionProvider
	{
		/// <summary>
		///     Provides NullActions for IAP failures to eliminate these error popups
		/// </summary>
		/// <param name="_gameObject">Game object.</param>
		public SilentFailureStoreActionProvider (GameObject _gameObject) : base (_gameObject)
		{
		}

		/// <summary>
		/// No analytics event or dispatch either, since the base method does both.
		/// </summary>
		public override IAction GetIAPFailure (IAPFailure _event, IAction _onNotificationClosed = null)
		{
			return new NullAction ();
		}

		// Null action on unlock failure
		public override IAction GetUnlockFailure (UnlockFailure _event, IAction _onNotificationClosed = null)
		{
			return new NullAction ();
		}

		/// <summary>
		/// IAP connection failures still show the base error panel; only info and restore failures
		/// are silenced.
		/// </summary>
		public override IAction GetConnectionFailureForIAPInfo ()
		{
			return new NullAction ();
		}

		public override IAction GetConnectionFailureForIAPRestore ()
		{
			return new NullAction ();
		}
	}
}
