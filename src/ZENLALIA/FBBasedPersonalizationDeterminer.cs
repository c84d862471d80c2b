/*
 * Treats the player as personalized exactly when ACBFBLumHelper.Instance reports IsFbConnected as
 * true.
 */
namespace ZENLALIA
{
	public class FBBasedPersonalizationDeterminer : IPersonalizationDeterminer
    {
		public FBBasedPersonalizationDeterminer()
		{
		}
		
		public bool IsPersonalized
        {
			get
			{
			    return ACBFBLumHelper.Instance.IsFbConnected;
			}
		}
	}
}
