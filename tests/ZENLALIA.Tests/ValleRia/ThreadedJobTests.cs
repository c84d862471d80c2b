using System.Threading;
using NUnit.Framework;
using ValleRia.Threading;

namespace ZENLALIA.Tests.Framework
{
	/// <summary>
	/// Work done on a worker thread while the caller polls IsDone, as the vars and text loading do.
	/// </summary>
	[TestFixture]
	public class ThreadedJobTests
	{
		[Test]
		public void ThreadedAction_RunsOnAWorkerThreadAndThenReportsDone()
		{
			Thread worker = null;
			bool completed = false;
			ThreadedAction<int> job = new ThreadedAction<int>(
				delay => { Thread.Sleep(delay); worker = Thread.CurrentThread; },
				50,
				() => completed = true);

			job.Start();
			Assert.IsFalse(job.IsDone);
			Assert.IsTrue(SpinWait.SpinUntil(() => job.IsDone, 5000));

			Assert.IsNotNull(worker);
			Assert.AreNotSame(Thread.CurrentThread, worker);
			Assert.IsTrue(completed);
		}
	}
}
