using System;

namespace ZENLALIA.Perks
{
    /// <summary>
    /// Pairs an effect with the ID of the perk that supplied it.
    /// </summary>
    public class PerkEffectPair
    {
        /// <summary>
        /// The identifier of the associated perk.
        /// </summary>
        public readonly string PerkID;

        /// <summary>
        /// The effect triggered by a perk.
        /// </summary>
        public readonly AbstractPerkEffect Effect;

        public PerkEffectPair(string _perkID, AbstractPerkEffect _effect)
        {
            PerkID = _perkID;
            Effect = _effect;
        }

        public override string ToString()
        {
            // Reads Effect.EffectType, so the Effect must be set.
            return String.Format("[PerkEffectPair Perk={0} Effect={1}]", PerkID, Effect.EffectType);
        }
    }
}
