/*
 * Treats an NGUI UIRect as a light by driving its alpha, setting it directly to switch on or off
 * and passing the rect to Anims for fades.
 */
using UnityEngine;

public class NGUILightSprite : ILightSprite
{
	public UIRect m_light;
	
	public NGUILightSprite( UIRect _light )
	{
		m_light = _light;
	}
	
	public void TurnOn()
	{
		m_light.alpha = 1.0f;
	}
	
	public void TurnOff()
	{
		m_light.alpha = 0.0f;
	}
	
	public void FadeIn( float _dur )
	{
		Anims.Perform( new Anims.FadeIn( _dur ), m_light );
	}
	
	public void FadeOut( float _dur )
	{
		Anims.Perform( new Anims.FadeOut( _dur ), m_light );
	}
	
	public void FadeTo( float _percent, float _dur )
	{
		// Anims.FadeTo takes the duration before the percent, the reverse of this method's
		// parameter order.
		Anims.Perform( new Anims.FadeTo( _dur, _percent ), m_light );
	}
}
