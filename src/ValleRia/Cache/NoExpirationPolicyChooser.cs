/*
 * Chooser whose single policy always reports entries valid and never deletes them.
 */
namespace  ValleRia.Cache
{
	public class NoExpirationPolicyChooser : ConstExpirationPolicyChooser
	{
		public NoExpirationPolicyChooser() : base(new ConstExpiration(true))
		{
			
		}
	}
}
