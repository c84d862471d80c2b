/*
 * Provides one shared metrics object, created eagerly through a private constructor that hands the
 * base class the lazy metrics provider.
 */
using Brimenex.GameMetrics;

namespace ZENLALIA.Content
{
	public class ZENLALIAMetrics : BasicMetrics
	{
		private static ZENLALIAMetrics instance = new ZENLALIAMetrics();
		public static ZENLALIAMetrics Instance { get { return instance; } }
		
		private ZENLALIAMetrics () : base (LazyMetricsProvider.Instance)
		{
		}
	}
}
