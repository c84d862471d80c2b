/*
 * Writes several value types through one MultiFileBasedPersistentStorage and reads them back
 * through a second instance on the same folder, so the values have to pass through that folder. A
 * second test checks that ConfigurableStoragePredicateHelper reports whether a bare key is stored.
 * SetUp gives each test a folder of its own, and TearDown removes it.
 */
using System;
using System.IO;
using NUnit.Framework;
using ValleRia.PersistentStorage;

namespace ZENLALIA.Tests.Framework
{
	/// <summary>
	/// The file-based storage that keeps the per-device values and the backend's tokens.
	/// </summary>
	[TestFixture]
	public class PersistentStorageTests
	{
		private string m_dir;

		[SetUp]
		public void SetUp()
		{
			// A GUID in "N" format (32 hex digits, no hyphens) makes each test's folder name
			// unique.
			m_dir = Path.Combine(Path.GetTempPath(), "valleria-storage-" + Guid.NewGuid().ToString("N"));
		}

		[TearDown]
		public void TearDown()
		{
			// Directory.Delete throws when the folder is absent, hence the check; true also
			// removes the files inside.
			if (Directory.Exists(m_dir))
			{
				Directory.Delete(m_dir, true);
			}
		}

		[Test]
		public void ValuesWritten_AreReadBackByANewInstanceOnTheSameFolder()
		{
			DateTime when = new DateTime(2026, 12, 13, 10, 30, 0, DateTimeKind.Local);
			MultiFileBasedPersistentStorage storage = new MultiFileBasedPersistentStorage(m_dir);
			// The value contains a pipe, so a string with that character must come back whole.
			storage.Set("token", "abc|def");
			storage.Set("count", 42);
			storage.Set("ratio", 0.25f);
			storage.Set("seen", when);

			MultiFileBasedPersistentStorage reopened = new MultiFileBasedPersistentStorage(m_dir);

			Assert.AreEqual("abc|def", reopened.Get<string>("token"));
			Assert.AreEqual(42, reopened.Get<int>("count"));
			Assert.AreEqual(0.25f, reopened.Get<float>("ratio"));
			Assert.AreEqual(when, reopened.Get<DateTime>("seen"));
			// A key that was never written returns the default passed in, 7 here.
			Assert.AreEqual(7, reopened.Get<int>("missing", 7));
		}

		[Test]
		public void ConfigurablePredicateHelper_KeyWithNoPredicate_ChecksWhetherItExists()
		{
			MultiFileBasedPersistentStorage storage = new MultiFileBasedPersistentStorage(m_dir);
			storage.Set("seen", 1);
			ConfigurableStoragePredicateHelper helper = new ConfigurableStoragePredicateHelper(storage);

			Assert.IsTrue(helper.CheckEntry("seen"));
			Assert.IsFalse(helper.CheckEntry("missing"));
		}
	}
}
