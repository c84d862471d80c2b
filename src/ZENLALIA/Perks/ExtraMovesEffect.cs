/*
 * Carries the fraction of the maximum move count to grant as extra moves, for the end-of-session
 * extra-moves trait.
 */
namespace ZENLALIA.Perks
{
	public class ExtraMovesEffect : AbstractPerkEffect, IExtraMovesEffect
	{         
        private float m_extraPercent;

        public ExtraMovesEffect(float _extraPercent) : base(PerkConsts.EXTRA_MOVES_END_TRAIT)
		{
            this.m_extraPercent = _extraPercent;
		}

		public override AreaOfEffectApplication AreaOfApplication
		{
			get
			{
				return AreaOfEffectApplication.EndOfSession;
			}
		}		

		public float ExtraPercent
		{
            get { return this.m_extraPercent; }
		}
	}
}
