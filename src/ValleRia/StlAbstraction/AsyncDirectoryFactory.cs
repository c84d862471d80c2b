/*
 * Directory factory whose GetDirectoryInstance throws NotSupportedException for every path.
 */
using System;

namespace ValleRia.StlAbstraction {
    public class AsyncDirectoryFactory : IDirectoryFactory {
        public AsyncDirectoryFactory() {}

        public IDirectory GetDirectoryInstance(string _path) {
            throw new NotSupportedException();
        }
    }
}
