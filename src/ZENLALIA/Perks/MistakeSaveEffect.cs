/*
 * Describes which mistakes the mistake-save trait may forgive: the game modes it covers, whether
 * it covers all mistakes or only the first ones, and the count limit used by the First type.
 */
using System;
using System.Collections.Generic;
namespace ZENLALIA.Perks
{
	public class MistakeSaveEffect : AbstractPerkEffect, IMistakeSaveEffect
	{
		private IList<MistakeSaveGameMode> m_gameModes;
		private MistakeSaveType m_type;
		/// <summary>
		/// For the First type, forgiveness stops once the executor's running mistake total reaches
		/// this value.
		/// </summary>
		private int m_totalMistakes;

		public MistakeSaveEffect(IList<MistakeSaveGameMode> _gameModes,
            MistakeSaveType _type, int _totalMistakes) : base(PerkConsts.MISTAKE_SAVE_TRAIT)
		{
			m_gameModes = _gameModes;
			m_type = _type;
			m_totalMistakes = _totalMistakes;
		}

		public override AreaOfEffectApplication AreaOfApplication
		{
			get { return AreaOfEffectApplication.Minigame; }
		}

		public IList<MistakeSaveGameMode> GameModes
		{
			get { return m_gameModes; }
		}

		public MistakeSaveType Type
		{
			get { return m_type; }
		}
		
		public int TotalMistakes
		{
			get { return m_totalMistakes; }
		}
	}		
}
