using System.IO;
using NUnit.Framework;

namespace XMAS.Tests
{
	/// <summary>
	/// Every run starts on a new test database: the SQL Server replacement makes it again from
	/// xmas.sql (schema and first rows) when the file named by dbConn is missing.
	/// </summary>
	[SetUpFixture]
	public class TestDatabase
	{
		[OneTimeSetUp]
		public void NewDatabase()
		{
			foreach (string f in Directory.GetFiles(TestContext.CurrentContext.TestDirectory, "xmas-test.db*"))
				File.Delete(f);
		}
	}
}
