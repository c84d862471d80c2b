// Stand-in for the Chartboost ads SDK: a named ad location.
namespace ChartboostSDK
{
	public class CBLocation
	{
		private readonly string name;

		private CBLocation(string name)
		{
			this.name = name;
		}

		public static CBLocation locationFromName(string name)
		{
			return new CBLocation(name);
		}

		public override string ToString()
		{
			return name;
		}
	}
}
