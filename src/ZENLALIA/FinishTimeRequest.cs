/*
 * Data-free request that makes TimedGameOverPolicy cut its countdown to one second.
 */
namespace ZENLALIA
{
	public class FinishTimeRequest : IPolicyRelatedRequest
	{
		public FinishTimeRequest ()
		{
		}
	}
}
