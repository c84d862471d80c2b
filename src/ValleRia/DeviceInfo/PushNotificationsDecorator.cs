using System.Collections.Generic;
using ValleRia.PushNotifications;

namespace ValleRia.DeviceInfo {
	/// <summary>
	/// A device info implementation that decorates an <see cref="ValleRia.DeviceInfo.IDeviceInfoProvider"/> instance with data available from an
	/// <see cref="ValleRia.PushNotifications.ITokenProvider"/> instance.
	/// </summary>
	public class PushNotificationsDecorator : IDeviceInfoProvider {
		private IDeviceInfoProvider m_innerDeviceInfo;
		private ITokenProvider m_tokenProvider;

		/// <summary>
		/// Initializes a new instance of the <see cref="PushNotificationsDecorator"/> class injecting the token provider factory.
		/// </summary>
		/// <param name="_innerDeviceInfo">The <see cref="ValleRia.DeviceInfo.IDeviceInfoProvider"/> being decorated.</param>
		/// <param name="_tokenProviderFactory">A factory of <see cref="ValleRia.PushNotifications.ITokenProvider"/> instances.</param>
		public PushNotificationsDecorator(IDeviceInfoProvider _innerDeviceInfo, ITokenProviderFactory _tokenProviderFactory) : this(_innerDeviceInfo, _tokenProviderFactory.TokenProvider) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PushNotificationsDecorator"/> class injecting the token provider.
		/// </summary>
		/// <param name="_innerDeviceInfo">The <see cref="ValleRia.DeviceInfo.IDeviceInfoProvider"/> being decorated.</param>
		/// <param name="_tokenProvider">An instance of <see cref="ValleRia.PushNotifications.ITokenProvider"/>.</param>
		public PushNotificationsDecorator(IDeviceInfoProvider _innerDeviceInfo, ITokenProvider _tokenProvider) {
			m_innerDeviceInfo = _innerDeviceInfo;
			m_tokenProvider = _tokenProvider;
		}
		
		/// <summary>
		/// Gets the device push notifications token.
		/// </summary>
		/// <value>The push notifications token.</value>
		public string DeviceToken {
			// A null token provider yields an empty token instead of throwing; the other
			// properties have no such guard and throw if the inner provider is null.
			get { return m_tokenProvider != null ? m_tokenProvider.Token : string.Empty; }
		}		

		/// <summary>
		/// Gets the app version.
		/// </summary>
		/// <value>The app version.</value>
		public string AppVersion {
			// Every other property is passed straight through to the wrapped provider; only
			// DeviceToken is supplied by this decorator.
			get { return m_innerDeviceInfo.AppVersion; }
		}
		
		/// <summary>
		/// Gets the device.
		/// </summary>
		/// <value>The device.</value>
		public string Type {
			get { return m_innerDeviceInfo.Type; }
		}
		
		/// <summary>
		/// Gets the device identifier.
		/// </summary>
		/// <value>The device's id.</value>
		public string DeviceId {
			get { return m_innerDeviceInfo.DeviceId; }
		}		
				
		/// <summary>
		/// Gets the device's language.
		/// </summary>
		/// <value>The device's language.</value>
		public string DeviceLanguage {
			get { return m_innerDeviceInfo.DeviceLanguage; }
		}		
		
		/// <summary>
		/// Gets the device's model.
		/// </summary>
		/// <value>The device's model.</value>
		public string Model {
			get { return m_innerDeviceInfo.Model; }
		}

		/// <summary>
		/// Gets the device's app store.
		/// </summary>
		/// <value>The device's app store.</value>
		public string Market {
			get { return m_innerDeviceInfo.Market; }
		}
					
		/// <summary>
		/// Gets the supported resolutions.
		/// </summary>
		/// <value>The device's supported resolutions list.</value>
		public IList<string> ScreenResolutions {
			get { return m_innerDeviceInfo.ScreenResolutions; }
		}

		/// <summary>
		/// Gets the extra, non-standard device info.
		/// </summary>
		/// <value>The device's extra, non-standard data.</value>
		public IDictionary<string, string> Metadata {
			get { return m_innerDeviceInfo.Metadata; }
		}
	}
}
