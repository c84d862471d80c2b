using ValleRia.Events;
using ValleRia.IO;
using ValleRia.PersistentStorage;
using Brimenex.Events;

namespace Brimenex.Core
{
	/// <summary>
	/// A user token held in memory.
	/// </summary>
	public class SimpleTokenProvider : IUserTokenStorage
	{
		private string m_token;

		public SimpleTokenProvider(string _token)
		{
			m_token = _token;
		}

		public string UserToken
		{
			get { return m_token; }
			set { m_token = value; }
		}
	}

	/// <summary>
	/// A user token kept under a key of a persistent storage; no stored value reads as an empty token.
	/// </summary>
	public class StorageTokenProvider : IUserTokenStorage
	{
		private IPersistentStorage m_storage;
		private string m_key;

		public StorageTokenProvider(IPersistentStorage _storage, string _key)
		{
			m_storage = _storage;
			m_key = _key;
		}

		public string UserToken
		{
			get { return m_storage.Get<string>(m_key, string.Empty); }
			set { m_storage.Set(m_key, value); }
		}
	}

	/// <summary>
	/// The token of the first provider, or the second provider's one while the first has none.
	/// </summary>
	public class FallbackTokenProvider : IUserTokenProvider
	{
		private IUserTokenProvider m_provider;
		private IUserTokenProvider m_fallback;

		public FallbackTokenProvider(IUserTokenProvider _provider, IUserTokenProvider _fallback)
		{
			m_provider = _provider;
			m_fallback = _fallback;
		}

		public string UserToken
		{
			get {
				string token = m_provider.UserToken;
				return string.IsNullOrEmpty(token) ? m_fallback.UserToken : token;
			}
		}
	}

	/// <summary>
	/// Keeps the token of the last UserTokenApplied event, starting from (and writing through to) the
	/// given provider when that one can be written.
	/// </summary>
	public class EventListeningTokenStorage : IUserTokenStorage, IEventReceiver
	{
		private IUserTokenProvider m_provider;
		private string m_token;

		public EventListeningTokenStorage(IUserTokenProvider _provider, IEventDispatcher _ed, int _priority)
		{
			m_provider = _provider;
			m_token = _provider.UserToken;
			_ed.AddListener(this, _priority);
		}

		public string UserToken
		{
			get { return m_token; }
			set {
				m_token = value;
				IUserTokenStorage storage = m_provider as IUserTokenStorage;
				if (storage != null) {
					storage.UserToken = value;
				}
			}
		}

		public void notify(Event _event)
		{
			if (_event.type == UserTokenApplied.EVENT_ID) {
				UserToken = (_event as UserTokenApplied).Token.UniqueId;
			}
		}
	}

	/// <summary>
	/// The token of the current user of the Luminus instance.
	/// </summary>
	public class LuminusCoreTokenStorage : EventListeningTokenStorage
	{
		public LuminusCoreTokenStorage(IUserTokenProvider _provider, IEventDispatcher _ed, int _priority) : base(_provider, _ed, _priority)
		{
		}
	}

	/// <summary>
	/// The current user token of the shared Luminus instance, or the last one used.
	/// </summary>
	public class LuminusMostRecentTokenProvider : IUserTokenProvider
	{
		public string UserToken
		{
			get { return Luminus.Instance.UserTokenOrLastUsed; }
		}
	}

	/// <summary>
	/// A folder per user: the base path followed by the current user token (the base path itself while
	/// there is no token).
	/// </summary>
	public class TokenBasedPathProvider : IPathProvider
	{
		private string m_basePath;
		private IUserTokenProvider m_tokenProvider;

		public TokenBasedPathProvider(string _basePath, IUserTokenProvider _tokenProvider)
		{
			m_basePath = _basePath;
			m_tokenProvider = _tokenProvider;
		}

		public string Path
		{
			get {
				string token = m_tokenProvider.UserToken;
				return string.IsNullOrEmpty(token) ? m_basePath : PathUtils.Combine(m_basePath, token);
			}
		}
	}
}
