/*
 * Shared single instance that factories return when no command fits. Its Execute does nothing and
 * GetBasicCommand returns null.
 */
using Brimenex.Events;

using UnityEngine;

namespace Brimenex.Commands.Executable
{
	public class Noop : IExecutableCommand
	{
		private static Noop instance = new Noop();

		private Noop()
		{}

		public static Noop Instance
		{
			get
			{
				return instance;
			}
		}

		public BasicCommand GetBasicCommand()
		{
			return null;
		}

		public void Execute()
		{}
	}//class
}//namespace
