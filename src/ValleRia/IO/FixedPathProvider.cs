/*
 * Path provider holding one settable string that it returns unchanged; a ComposablePathProvider
 * containing it picks up a new value on its next read.
 */
namespace ValleRia.IO {
	public class FixedPathProvider : IPathProvider {
		string m_path;

		public FixedPathProvider(string _path) {
			m_path = _path;
		}

		public string Path {
			get {
				return m_path;
			}
			set {
				m_path = value;
			}
		}

		public override string ToString() {
			return string.Format("[FixedPathProvider: Path={0}]", Path);
		}
	}
}
