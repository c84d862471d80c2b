/*
 * Builds one path by joining the Path of every inner provider, in list order, through
 * PathUtils.Combine. The join is redone on every read, so changes to inner providers show up
 * immediately; with no providers the result is an empty string.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.IO {
	public class ComposablePathProvider : IPathProvider {
		IList<IPathProvider> m_providers;

		public ComposablePathProvider() : this(new List<IPathProvider>()) {
		}

		public ComposablePathProvider(params IPathProvider[] _providers)
			: this(new List<IPathProvider>(_providers)) {
		}

		/// <summary>
		/// Keeps the given list itself rather than a copy, so later changes the caller makes to
		/// that list alter this provider.
		/// </summary>
		public ComposablePathProvider(IList<IPathProvider> _providers) {
			m_providers = _providers;
		}

		public void AddProvider(IPathProvider _provider) {
			m_providers.Add(_provider);
		}

		public string Path {
			get {
				var paths = m_providers.ToList().ConvertAll((item) => {
					return item.Path;
				});

				return PathUtils.Combine(paths);
			}
		} 

		public override string ToString() {
			return string.Format("[ComposablePathProvider: Path={0}]", Path);
		}
	}
}
