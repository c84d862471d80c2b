/*
 * Personalization determiner whose answer is set by the constructor argument and never changes
 * afterwards.
 */
namespace ZENLALIA
{
	public class ConstPersonalizationDeterminer : IPersonalizationDeterminer
    {
        private bool m_personalized;
        
		public ConstPersonalizationDeterminer(bool _personalized)
		{
            m_personalized = _personalized;
		}
		
		public bool IsPersonalized
        {
			get
			{
			    return m_personalized;
			}
		}
	}
}
