using System;
using UnityEngine;
using ValleRia.Tick;
using ValleRia.Actions;

namespace ZENLALIA.Flow.Results
{
	/// <summary>
	/// Action to show new stars earned on a game results page.
	/// </summary>
	public class ShowStarsAction : AbstractAction
	{
		/// <summary>
		/// Number of stars to reveal; the first this many sprites in m_stars are made visible.
		/// </summary>
		private int m_completeStars;
		private UISprite[] m_stars;

		/// <summary>
		/// The stars array is held by reference, so this action changes the caller's sprites
		/// directly.
		/// </summary>
		public ShowStarsAction(UISprite[] _stars, int _completeStars)
		{
			m_stars = _stars;
			m_completeStars = _completeStars;
		}

		/// <summary>
		/// Finish is only called once the last star's delay has passed, so later steps wait for the
		/// reveal.
		/// </summary>
		protected override void ExecuteNow ()
		{				
			ShowStars();
		}

		/// <summary>
		/// Shows user stars with a delay between each star scaling and dropping in.
		/// </summary>
		private void ShowStars()
		{
			// Both timings drop to zero when not at normal speed, so the reveal runs instantly.
			float animDur = GetAnimDur();
			float delay = 0;

			// Initialise
			for(int i = 0; i < m_completeStars; ++i)
			{
				m_stars[i].alpha = 0;
				m_stars[i].gameObject.SetActive(true);
				m_stars[i].transform.localScale = Vars.i.GetFloat("gameresults_stars_start_scale") * Vector3.one;
			}

			float scale = Vars.i.GetFloat("gameresults_stars_end_scale");

			int starsToBeShown = 0;

			float initialDelay = GetAnimDelay();

			// Determine the timings
			for(int i = 0; i < m_completeStars; ++i)
			{
				UISprite star = m_stars[i];
				if(star.gameObject.activeSelf)
				{
					++starsToBeShown;

					star.alpha = 0;
					// Pre-rotate by 120 degrees so the RotateBy of -120 below ends the star
					// upright.
					star.transform.Rotate(0, 0, 120);

					Anims.Perform(
						star,
						new Anims.Delay(delay),
						new Anims.FadeTo(animDur, 1),
						new Anims.ActionEase(new Anims.ScaleTo(animDur, scale), Interpolation.type.BounceOut));
					
					Anims.PerformAfterDelay(new Anims.RotateBy(animDur, -120), star, delay);

					// Stagger the stars, e.g. a 0.3 s spacing starts them at 0, 0.3 and 0.6 s.
					delay += initialDelay;
				}
			}

			// A zero total delay means nothing was shown or speed is not normal, so finish at
			// once.
			if(delay == 0)
			{
				Finish();
			}
			// Finish after delay
			else
			{
				TickHelper.SetTimeout(
					TimeSpan.FromSeconds(delay),
					(_dt) =>
					{
						Finish();
					}
				);
			}
		}

		/// <summary>
		/// Gets the default animation duration of the action based on the current state of execution.
		/// </summary>
		/// <returns>Animation duration, in seconds.</returns>
		private float GetAnimDur()
		{
			if(ExecutionSpeed == ExecutionSpeed.Normal)
			{
				return Vars.i.GetFloat("gameresults_label_anim_dur");
			}
			
			return 0.0f;
		}

		/// <summary>
		/// Gets the default stars show animation delay based on the current state of execution.
		/// </summary>
		/// <returns>Delay duration, in seconds.</returns>
		private float GetAnimDelay()
		{
			if(ExecutionSpeed == ExecutionSpeed.Normal)
			{
				return Vars.i.GetFloat("gameresults_bonus_stars_delay");
			}
			
			return 0.0f;
		}

	}
}
