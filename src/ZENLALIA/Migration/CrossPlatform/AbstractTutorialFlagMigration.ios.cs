/*
 * Builds migrations that each set one tutorial section flag. The constructor fixes a name and a
 * section. Run sets that section's flag through the tutorial service and reports success straight
 * away. Subclasses supply only the checker that decides when the migration applies, because Run,
 * Name and LoginPolicy are sealed here.
 */
using ZENLALIA.Flow;
using ZENLALIA.Perks;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Tick;
using UnityEngine;

namespace ZENLALIA.Migration.CrossPlatform
{
	public abstract class AbstractTutorialFlagMigration : AbstractMigration
	{
		// Members

		private string m_name;

		private TutorialSection m_section;

		// Life cycle

		public AbstractTutorialFlagMigration(string _name, TutorialSection _section)
		{
			m_name = _name;
			m_section = _section;
		}

		public sealed override void Run()
		{
			SetFlagTrue(m_section);
			HandleSuccess(true);
		}

		public abstract IMigrationActiveChecker GetChecker();

		// Properties

		public sealed override string Name
		{
			get { return m_name; }
		}

		public sealed override MigrationLoginPolicy LoginPolicy
		{
			get { return MigrationLoginPolicy.PostLogin; }
		}

		/// <summary>
		/// Fetches the tutorial service on every call, so a checker predicate built on this reads
		/// the flag's current value each time it is evaluated.
		/// </summary>
		protected bool GetFlag(TutorialSection _section)
		{
			ITutorialMgr tm = ValleRia.Application.ServicesByType.GetService<ITutorialMgr>();
			return tm.GetFlag(_section);
		}

		private void SetFlagTrue(TutorialSection _section)
		{
			ITutorialMgr tm = ValleRia.Application.ServicesByType.GetService<ITutorialMgr>();
			tm.SetFlagTrue(_section);
		}
	}
}
