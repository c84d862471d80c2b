using NUnit.Framework;
using ValleRia.Actions;

namespace ZENLALIA.Tests.Framework
{
	/// <summary>
	/// The action rules that screens rest on when they run a flow again.
	/// </summary>
	[TestFixture]
	public class ActionTests
	{
		[Test]
		public void ResetActions_RunWholeAgain()
		{
			// A decorator or a sequence aborted before it ran runs its action after a reset.
			int runs = 0;
			IAction[] wrappers = { new TagAction("tag", new DelegateAction(() => runs++)), new SequentialCompositeAction(new DelegateAction(() => runs++)) };
			foreach (IAction wrapper in wrappers)
			{
				wrapper.Abort();
				wrapper.Reset();
				wrapper.Execute();
			}
			Assert.AreEqual(2, runs);
		}
	}
}
