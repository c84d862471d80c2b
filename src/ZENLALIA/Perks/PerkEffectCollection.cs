/*
 * Wraps a list of perk effects without copying it. Effects returns the same list passed to the
 * constructor, so Add, Clear and outside changes all act on one shared list. The parameterless
 * constructor starts with a new empty list.
 */
using System.Collections.Generic;
using ValleRia.Collections;

namespace ZENLALIA.Perks
{
	public class PerkEffectCollection : IPerkEffectCollection
	{
		private IList<AbstractPerkEffect> m_effects;
		public PerkEffectCollection (IList<AbstractPerkEffect> _effects)
		{
			m_effects = _effects;

		}

		public PerkEffectCollection() : this(new List<AbstractPerkEffect>())
		{
			
		}

        public void Add(AbstractPerkEffect _effect)
		{
			m_effects.Add(_effect);
		}

		public IList<AbstractPerkEffect> Effects
		{
			get { return m_effects; }
		}

        public void Clear()
        {
			m_effects.Clear();
        }

        public override string ToString()
        {
			return string.Format("[PerkEffectCollection: Effects={0}]", Effects.Dump());
        }

    }
}
