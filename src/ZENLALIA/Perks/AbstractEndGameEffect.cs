using Brimenex.Core;

namespace ZENLALIA.Perks
{
	/// <summary>
	/// Abstract class for end game effects which contain one multiplier value. Descendants must implement
	/// a string which identifies that effect in the game and an implementation of the effect.
	/// </summary>
	public abstract class AbstractEndGameEffect : AbstractPerkEffect, IEndGameEffect
	{

		/// <summary>
		/// The minimum multiplier allowed.
		/// </summary>
		public const float MIN_SET_MULTIPLIER = -10000;

		/// <summary>
		/// The value is not clamped in this class. MIN_SET_MULTIPLIER only states the intended
		/// floor.
		/// </summary>
		float m_multi;

		/// <summary>
		/// Creates a new end game effect.
		/// </summary>
		/// <param name="_trait">Trait typically identifying purpose of the effect in the game.</param>
		/// <param name="_multi">Multiplier.</param>
		public AbstractEndGameEffect(string _trait, float _multi ) : base(_trait){
			m_multi = _multi;
		}

		/// <summary>
		/// Gets the area of application. For end game effect it is AreaOfEffectApplication.EndOfSession
		/// </summary>
		/// <value>The area of application.</value>
		public override AreaOfEffectApplication AreaOfApplication {
			// Every end game effect applies at end of session, so subclasses only set trait and
			// multiplier.
			get {
				return AreaOfEffectApplication.EndOfSession;
			}
		}

	
		/// <summary>
		/// The end game result multiplier.
		/// </summary>
		public float Multiplier {
			get {
				return m_multi;
			}
		}

	}

}
