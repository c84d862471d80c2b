/*
 * Posts a message to a Facebook feed through FBHelper and reports the result as a ShareEvent. Both
 * Share overloads end in ShareLoggedIn. The single-argument overload creates a new
 * EventDispatcher, so its ShareEvent reaches only that new dispatcher's listeners and not any the
 * caller holds. The feed callback turns the result's FailureReason into a ShareResult.
 */
using System.Linq;
using ValleRia.Events;
using ValleRia.Sharing;
using ValleRia.Social;
using ValleRia.Unity.Social;
using TinyJSON;
namespace ValleRia.Sharing
{
	public class FacebookSharer : ISharer
	{
		public FacebookSharer ()
		{}
		
		#region ISharer interface
		
		public void Share (Message _message)
		{
			Share(_message, new EventDispatcher());
		}
		
		public void Share (Message _message, IEventDispatcher _eventDispatcher)
		{
		    ShareLoggedIn(_message, _eventDispatcher);
		}

		
		#endregion
		
		#region Private methods
		
		private void ShareLoggedIn(Message _message, IEventDispatcher _eventDispatcher)
		{
			// First() throws InvalidOperationException when the message has no links. Only the
			// first link is posted.
			string originUrl = _message.Links.First().AbsoluteUri;
			FBHelper.Feed(
				"", 
				originUrl, 
				_message["link_name"], 
				_message["link_caption"], 
				_message["description"], 
				_message["picture"], 
				"", 
				"", 
				"", 
				"", 
				null, 
				(IFBResultInfo _result) => { DispatchShareEvent(_message, _eventDispatcher, _result.FailureReason); });
		}

		private void OnInitComplete()
		{
		}
		
		private void DispatchShareEvent (Message _message, IEventDispatcher _eventDispatcher,
		                                    FailureReason _failureReason)
		{
			ShareEvent.ShareResult result;
			// Example: CancelledByUser maps to ShareResult.CancelledByUser, Failed maps to
			// Failure, and NoError maps to Success.
			switch (_failureReason) {
			case FailureReason.NoError:
				result = ShareEvent.ShareResult.Success;
				break;
			case FailureReason.Failed:
				result = ShareEvent.ShareResult.Failure;
				break;
			case FailureReason.CancelledByUser:
				result = ShareEvent.ShareResult.CancelledByUser;
				break;
			// Any FailureReason other than the three listed is reported as Success.
			default:
				result = ShareEvent.ShareResult.Success;
				break;
			}
			_eventDispatcher.DispatchEvent(
			new ShareEvent (_message, result));
		}
		
		#endregion
	}
}
