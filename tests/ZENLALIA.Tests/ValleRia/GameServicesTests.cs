using NUnit.Framework;
using ValleRia.Events;
using ValleRia.Games.Gamification;
using ValleRia.Unity.Games.Gamification;

namespace ZENLALIA.Tests.Framework
{
	/// <summary>
	/// Signing in on the gaming network through the app's game services, as the social login does.
	/// </summary>
	[TestFixture]
	public class GameServicesTests
	{
		[Test]
		public void SignIn_ResultOfTheClientReachesTheServicesListeners()
		{
			DefaultPlatformFactory factory = new DefaultPlatformFactory();
			GameServiceClientMgr services = new GameServiceClientMgr();
			services.Add(factory.CreateServiceClient());
			GameServiceAuthResult result = null;
			services.AddListener(new EventReceiver<GameServiceAuthResult>(ev => result = ev));

			services.GetManagerByID(DefaultPlatformFactory.GetDefaultServiceID()).AuthenticatePlayer();

			Assert.IsNotNull(result);
			Assert.IsFalse(result.Success);
			Assert.IsNull(services.GetManagerByID("AmazonGameCircle"));
		}
	}
}
