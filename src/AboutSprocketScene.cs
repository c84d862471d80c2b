/*
 * A GraphicLayer subclass whose constructor only calls the base constructor.
 */
using UnityEngine;
using ValleRia.Actions;

public class AboutSprocketScene : GraphicLayer 
{
	public AboutSprocketScene() : base()
    {

	}
}
