/*
 * Request carrying extra moves that MovesGameOverPolicy adds to its move limit.
 */
namespace ZENLALIA
{
	public class AddMovesRequest : IPolicyRelatedRequest
	{
		private int m_extraMoves;

		public AddMovesRequest (int _extraMoves)
		{
			m_extraMoves = _extraMoves;
		}

		public int ExrtaMoves {
			get {
				return m_extraMoves;
			}
		}
	}
}
