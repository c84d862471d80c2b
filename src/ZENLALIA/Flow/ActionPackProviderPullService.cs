/*
 * Keeps one action pack per client name, along with a count of pulls left, and hands the pack out
 * on request. Each pull lowers a positive count by one and removes the entry once the count is
 * zero. The count -1 never changes, so such a pack stays until RemovePack is called.
 */
using System.Collections.Generic;
using ValleRia.Utils;

namespace ZENLALIA.Flow
{
	public class ActionPackProviderPullService : IActionPackPullService
	{
		public const int INFINITE_USES = -1;

		private IDictionary<string,MutablePair<IActionPack,int>> m_packsByClientName;

		public ActionPackProviderPullService()
		{
			m_packsByClientName = new Dictionary<string,MutablePair<IActionPack, int>>();
		}

		public void AddPack(string _client, IActionPack _pack, int _uses)
		{
			// Adding a pack again for the same client replaces both the earlier pack and its
			// count.
			m_packsByClientName[_client] = Pair.CreateMutable(_pack,_uses);
		}

		public void AddPack(string _client, IActionPack _pack)
		{
			AddPack(_client,_pack,INFINITE_USES);
		}
		
		public void AddPackOnce(string _client, IActionPack _pack)
		{
			AddPack(_client,_pack,1);
		}
		
		public bool RemovePack(string _client)
		{
			return m_packsByClientName.Remove(_client);
		}
		
		public IActionPack GetActionPack(string _client)
		{
			return GetActionPack(_client,null);
		}

		public IActionPack GetActionPack(string _client, IActionPack _fallback)
		{
			if (!m_packsByClientName.ContainsKey(_client)) return _fallback;
			var pair = m_packsByClientName[_client];
			var result = pair.First;
			UpdateUses(pair);
			// Example: a pack added once starts with 1 use, so this pull lowers it to 0 and
			// removes it, and the next call returns the fallback. A pack added with 0 uses is also
			// handed out once and then removed.
			if (pair.Second == 0) RemovePack(_client);
			return result;
		}

		public T GetActionPack<T>(string _client) where T : IActionPack
		{
			return (T)GetActionPack(_client,default(T));
		}

		public T GetActionPack<T>(string _client, IActionPack _fallback) where T : IActionPack
		{
			return (T)GetActionPack(_client,_fallback);
		}

		public int GetActionPackUses(string _client)
		{
			if (!m_packsByClientName.ContainsKey(_client)) return 0;
			var uses = m_packsByClientName[_client].Second;
			// The unlimited marker -1 is reported as int.MaxValue, and a client with no entry
			// reports 0.
			return uses > INFINITE_USES ? uses : int.MaxValue;
		}

		private void UpdateUses(MutablePair<IActionPack, int> _pair)
		{
			var uses = _pair.Second;
			if (uses > 0)
			{
				uses--;
				_pair.Second = uses;
			}
		}
	}
}
