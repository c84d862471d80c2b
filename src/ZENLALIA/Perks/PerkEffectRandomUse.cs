/*
 * Pairs a perk ID and its effect with the outcome of a random-use check. The ID and the effect are
 * fixed at construction, while RandomUseResult can still be changed afterwards.
 */
using System;

namespace ZENLALIA.Perks
{
    public class PerkEffectRandomUse
    {
        public readonly string PerkID;
        public readonly AbstractPerkEffect Effect;
        public RandomUseCalcResult RandomUseResult;

        public PerkEffectRandomUse(string _perkID, AbstractPerkEffect _effect, RandomUseCalcResult _randomResult)
        {
            PerkID = _perkID;
            Effect = _effect;
            RandomUseResult = _randomResult;
        }

        public override string ToString()
        {
            return String.Format("[PerkEffectRandomUse Perk={0} Effect={1} Result={2}]", PerkID, Effect.EffectType, RandomUseResult);
        }
    }
}
