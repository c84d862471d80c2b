/*
 * Command factory that extends the offline CommandFactory. It passes the shared dependencies to
 * the base constructor and keeps the online-only ones itself: the identification provider, HTTP
 * request factory, device info and serializer. Create turns only the "login" type into the online
 * Login command, built from those dependencies. Every other type goes to the offline base factory.
 */
using Brimenex.Commands;
using Brimenex.Commands.Executable.Online;
using Brimenex.DeviceInfo;
using Brimenex.GameMetrics;
using Brimenex.Offline;
using Brimenex.Servercomm;
using Brimenex.State;
using ValleRia.Cache;
using ValleRia.Events;
using ValleRia.Serialization;

using IIdentificationInfoProvider = Brimenex.Core.IIdentificationInfoProvider;

namespace Brimenex.Commands.Executable
{
	///<summary>
	/// The factory used when running in online mode before the user (and username) are known.
	///</summary>
	public class OnlineRegistrationOnlyFactory : Offline.CommandFactory
	{
		readonly protected IIdentificationInfoProvider m_idProvider;
		readonly protected IHttpRequestFactory m_requestFactory;
		readonly protected Brimenex.DeviceInfo.ILuminusDeviceInfoProvider m_deviceInfo;
		readonly protected ISerializer m_serializer;

		public OnlineRegistrationOnlyFactory(IEventDispatcher _ed,
			IUserStateProvider _userStateProvider, 
			RuleExecutionMgr _mgr, 
			CacheCoordinator _cache,
			IServerResponseParserFactory _parserFactory,
			IMetricsProvider _gameMetricsProvider,
			IIdentificationInfoProvider _idProvider,
			IHttpRequestFactory _requestFactory,
			ILuminusDeviceInfoProvider _deviceInfo,
			ISerializer _serializer) : base( _ed, _userStateProvider, _mgr, _cache, _parserFactory, _gameMetricsProvider)
		{
			m_idProvider = _idProvider;
			m_requestFactory = _requestFactory;
			m_deviceInfo = _deviceInfo;
			m_serializer = _serializer;
		}

		public override IExecutableCommand Create(BasicCommand _cmd)
		{
			switch (_cmd.type)
			{
				// Types are matched as exact, case-sensitive strings, so a type such as "Login"
				// falls through to the base factory.
				case "login":
					return new Brimenex.Commands.Executable.Online.Login(_cmd, m_eventDispatcher, m_idProvider, m_parserFactory, m_requestFactory, m_deviceInfo, m_serializer);
				default:
					return base.Create(_cmd);
			}
		}
	}
}
