/*
 * Built-in fallback sessions: four sessions of four minigames each, parsed on every read from a
 * constant string in the '|' and ',' format.
 */
using System.Collections.Generic;


namespace ZENLALIA
{
	public class ConstInitialSessionFactory : IInitialSessionFactory
    {
		public ConstInitialSessionFactory()
		{
		}
		
        public IEnumerable<IEnumerable<string>> InitialSessions
        {
			get
			{
			    return AbstractSessionFactoryUnserializer.Unserialize("SpeedMatch,ChaseTheNumbers,Anagram,Directions|WheelOfColors,ScrambledWords,TopView,WordLength|LabelIt,LogicTiles,Sculpt,Solo|MissingTiles,WhatHasChanged,ScrollingSilhouettes,SizeMatters");
			}
		}
	}
}
