/*
 * Keeps the user's auth method records in two in-memory lists, active and past. The lists are
 * loaded from the file once, in the constructor, and Save rewrites the whole file after every
 * change. Public members lock the instance, and the list getters hand out copies. Activating a
 * method puts its record in the active list; deactivating moves that record to the past list.
 */
using System.Collections.Generic;
using System.IO;

namespace Brimenex.Authentication
{
	/// <summary>
	/// Keeps the auth methods the user activated in a file: the active ones and the past ones
	/// (activated once, deactivated since). One line a method: state, method, id, metadata, separated
	/// by tabs.
	/// </summary>
	public class FileBasedAuthStorage : IAuthStorage
	{
		private const string kActive = "active";
		private const string kPast = "past";

		private string m_path;
		private List<AuthMethodInfo> m_active;
		private List<AuthMethodInfo> m_past;

		public FileBasedAuthStorage(string _path)
		{
			m_path = _path;
			m_active = new List<AuthMethodInfo>();
			m_past = new List<AuthMethodInfo>();
			Load();
		}

		public IList<AuthMethodInfo> ActiveMethods
		{
			// A copy, so callers can iterate it without holding the lock or changing the stored
			// list.
			get { lock (this) { return new List<AuthMethodInfo>(m_active); } }
		}

		public IList<AuthMethodInfo> PastMethods
		{
			get { lock (this) { return new List<AuthMethodInfo>(m_past); } }
		}

		public bool MethodIsNowActive(string _method)
		{
			lock (this) { return Find(m_active, _method) != null; }
		}

		public bool MethodIsNowInactive(string _method)
		{
			// Also true for a method that was never activated.
			return !MethodIsNowActive(_method);
		}

		public bool MethodHasEverBeenActive(string _method)
		{
			lock (this) { return Find(m_active, _method) != null || Find(m_past, _method) != null; }
		}

		public AuthMethodInfo GetMethodInfo(string _method, out bool _active)
		{
			lock (this) {
				AuthMethodInfo info = Find(m_active, _method);
				_active = (info != null);
				// An active record wins over a past one; with neither, this returns null and
				// _active is false.
				return info ?? Find(m_past, _method);
			}
		}

		/// <summary>
		/// The method becomes active with this id, replacing an earlier activation of it.
		/// </summary>
		public void ActivateMethod(string _method, string _uuid)
		{
			lock (this) {
				// Clearing both lists first means an activated method has exactly one record, for
				// example replacing its past entry.
				m_active.RemoveAll(_info => _info.Method == _method);
				m_past.RemoveAll(_info => _info.Method == _method);
				m_active.Add(new AuthMethodInfo(_method, _uuid));
				Save();
			}
		}

		public void DeactivateMethod(string _method)
		{
			lock (this) {
				AuthMethodInfo info = Find(m_active, _method);
				// Deactivating a method that isn't active changes nothing and doesn't rewrite the
				// file.
				if (info == null) {
					return;
				}
				m_active.Remove(info);
				m_past.Add(info);
				Save();
			}
		}

		public void DeactivateAllMethods()
		{
			lock (this) {
				m_past.AddRange(m_active);
				m_active.Clear();
				Save();
			}
		}

		private static AuthMethodInfo Find(List<AuthMethodInfo> _infos, string _method)
		{
			return _infos.Find(_info => _info.Method == _method);
		}

		private void Load()
		{
			if (!File.Exists(m_path)) {
				return;
			}
			foreach (string line in File.ReadAllLines(m_path)) {
				string[] fields = line.Split('\t');
				// Lines with fewer than four tab-separated fields are skipped; extra fields are
				// ignored.
				if (fields.Length < 4) {
					continue;
				}
				// Any state other than "active" puts the record in the past list.
				AuthMethodInfo info = new AuthMethodInfo(fields[1], fields[2], fields[3]);
				(fields[0] == kActive ? m_active : m_past).Add(info);
			}
		}

		private void Save()
		{
			List<string> lines = new List<string>();
			foreach (AuthMethodInfo info in m_active) {
				lines.Add(Line(kActive, info));
			}
			foreach (AuthMethodInfo info in m_past) {
				lines.Add(Line(kPast, info));
			}
			string directory = Path.GetDirectoryName(m_path);
			if (!string.IsNullOrEmpty(directory)) {
				Directory.CreateDirectory(directory);
			}
			File.WriteAllLines(m_path, lines.ToArray());
		}

		private static string Line(string _state, AuthMethodInfo _info)
		{
			// A null id or metadata is written as an empty field, so each line keeps the four
			// fields that Load needs.
			return string.Join("\t", new string[] { _state, _info.Method, _info.UUID ?? string.Empty, _info.Meta ?? string.Empty });
		}
	}
}
