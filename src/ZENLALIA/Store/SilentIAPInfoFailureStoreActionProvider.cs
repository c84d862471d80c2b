/*
 * Behaves like FullStoreActionProvider except that a connection failure while fetching IAP info
 * yields NullAction, so no panel shows and the gears are not hidden.
 */
using ZENLALIA.Flow;
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Store
{
	public class SilentIAPInfoFailureStoreActionProvider : FullStoreActionProvider
	{
		public SilentIAPInfoFailureStoreActionProvider (GameObject _gameObject) : base (_gameObject)
		{
		}

		public override IAction GetConnectionFailureForIAPInfo ()
		{
			return new NullAction ();
		}
	}
}
