/*
 * Returns a new StandardDirectoryFactory on every GetDirectoryFactory call.
 */
namespace ValleRia.StlAbstraction {
	public class DirectoryFactoryMethod {
		public DirectoryFactoryMethod () {}

		public static IDirectoryFactory GetDirectoryFactory() {		
			return new StandardDirectoryFactory();
		}
	}
}
