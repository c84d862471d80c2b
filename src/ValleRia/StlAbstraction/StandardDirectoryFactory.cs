/*
 * Creates a new StandardDirectory bound to the given path on each call.
 */
namespace ValleRia.StlAbstraction {
	public class StandardDirectoryFactory : IDirectoryFactory {
		public StandardDirectoryFactory () {}

		public IDirectory GetDirectoryInstance(string _path) {
			return new StandardDirectory(_path);
		}
	}
}
