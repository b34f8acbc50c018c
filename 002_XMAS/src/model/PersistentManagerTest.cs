/*
 * NUnit fixture that runs insert, update and delete through PersistentManager for TextResource,
 * User, Directory, Clip and Essay objects. Each test builds new objects in memory and links them
 * into a graph: a Directory holds a User, and a Clip or Essay holds a Directory and a User, plus a
 * TextResource for a Clip. Only the root object is passed to the manager. Update and delete tests
 * first insert an instance and then hand that same instance to the second call. Only the delete
 * tests ever call delete.
 */
using NUnit.Framework;
using System;
using XMAS.model;
using System.Data.SqlClient;

namespace XMAS.model {

	/// <summary>
	/// Every test goes through the shared PersistentManager.manager and passes null as the second
	/// argument. None checks a result, so a test fails only when a call throws.
	/// </summary>
	[TestFixture]
	public class PersistentManagerTest
	{
		#region insert tests
		/// <summary>
		/// Builds a resource that references no other model object, so only the insert path for
		/// resources is exercised.
		/// </summary>
		[Test]
		public void testInsertResource()
		{
			XMAS.model.TextResource testResource = new XMAS.model.TextResource();
			testResource.Author = "Sam Writer";
			testResource.Comment = "none";
			testResource.Editor = "Sam";
			testResource.Name = "My essay";
			testResource.Publisher = "Me";
			// Year is a string property, so the value is given as the text "2000", not a number.
			testResource.Year = "2000";
			testResource.Text = "some text";
			
			PersistentManager.manager.insert(testResource, null);
		}
		
		[Test]
		public void testInsertUser()
		{
			User testUser = new User();
			testUser.UserName = "swriter";
			testUser.Password = "pass";
			testUser.FirstName = "firstName";
			testUser.LastName = "lastName";
			testUser.Email = "email@test.example";
			
			PersistentManager.manager.insert(testUser, null);
		}
		
		/// <summary>
		/// The User here is never passed to insert on its own, so inserting the directory must cope
		/// with an owner reached only through the directory's User property, or the test throws.
		/// </summary>
		[Test]
		public void testInsertDirectory()
		{
			User testUser = new User();
			testUser.UserName = "swriter";
			testUser.Password = "pass";
			testUser.FirstName = "firstName";
			testUser.LastName = "lastName";
			testUser.Email = "email@test.example";
			Directory testDir = new Directory();
			testDir.Name = "my dir";
			testDir.User = testUser;
			
			PersistentManager.manager.insert(testDir, null);
		}
		
		/// <summary>
		/// Builds the largest graph in the fixture: resource, user, directory and clip. The clip
		/// refers to all three.
		/// </summary>
		[Test]
		public void testInsertClip()
		{
			// first create a Resource
			TextResource testResource = new TextResource();
			testResource.Author = "Sam Writer";
			testResource.Comment = "none";
			testResource.Editor = "Sam";
			testResource.Name = "My essay";
			testResource.Publisher = "Me";
			testResource.Year = "2000";
			testResource.Text = "some text";
			
			//create user
			User testUser = new User();
			testUser.UserName = "swriter";
			testUser.Password = "pass";
			testUser.FirstName = "firstName";
			testUser.LastName = "lastName";
			testUser.Email = "email@test.example";
				
			//create Directory
			Directory testDir = new Directory();
			testDir.Name = "my dir";
			testDir.User = testUser;
			
			//create clip
			Clip testClip = new Clip();
			testClip.Name = "my clip";
			testClip.Comment = "none";
			testClip.Directory = testDir;
			testClip.User = testUser;
			// Start and End are strings too, here the texts "45" and "46".
			testClip.Start = "45";
			testClip.End = "46";
			testClip.Resource = testResource;
			
			// Only the clip is handed over. The directory, user and resource reach the manager
			// only through the clip's properties.
			PersistentManager.manager.insert(testClip, null);
			
		}
		#endregion
		
		#region update tests
		
		/// <summary>
		/// Repeats the graph from testInsertClip, then changes one field on the inserted clip.
		/// </summary>
		[Test]
		public void testUpdateClip()
		{
			// first create a Resource
			TextResource testResource = new TextResource();
			testResource.Author = "Sam Writer";
			testResource.Comment = "none";
			testResource.Editor = "Sam";
			testResource.Name = "My essay";
			testResource.Publisher = "Me";
			testResource.Year = "2000";
			testResource.Text = "some text";
			
			//create user
			User testUser = new User();
			testUser.UserName = "swriter";
			testUser.Password = "pass";
			testUser.FirstName = "firstName";
			testUser.LastName = "lastName";
			testUser.Email = "email@test.example";
				
			//create Directory
			Directory testDir = new Directory();
			testDir.Name = "my dir";
			testDir.User = testUser;
			
			//create clip
			Clip testClip = new Clip();
			testClip.Name = "my clip";
			testClip.Comment = "none";
			testClip.Directory = testDir;
			testClip.User = testUser;
			testClip.Start = "45";
			testClip.End = "46";
			testClip.Resource = testResource;
			
			PersistentManager.manager.insert(testClip, null);
			
			// Update receives the very instance that insert got, with only Comment changed.
			testClip.Comment = "Changed does update work??";
			PersistentManager.manager.update(testClip, null);
		}
		
		
		/// <summary>
		/// The user is inserted with UserName "swriter", then the same object is sent to update
		/// under a new UserName.
		/// </summary>
		[Test]
		public void testUpdateUser()
		{
			User testUser = new User();
			testUser.UserName = "swriter";
			testUser.Password = "pass";
			testUser.FirstName = "firstName";
			testUser.LastName = "lastName";
			testUser.Email = "email@test.example";
			
			PersistentManager.manager.insert(testUser, null);
			
			//change userName
			testUser.UserName = "update YEAH";
			PersistentManager.manager.update(testUser, null);
		}
		
		/// <summary>
		/// Same pattern for a directory. Its owner again reaches the manager only through the
		/// directory.
		/// </summary>
		[Test]
		public void testUpdateDirectory()
		{
			User testUser = new User();
			testUser.UserName = "swriter";
			testUser.Password = "pass";
			testUser.FirstName = "firstName";
			testUser.LastName = "lastName";
			testUser.Email = "email@test.example";
			Directory testDir = new Directory();
			testDir.Name = "i will be deleted";
			testDir.User = testUser;
			
			PersistentManager.manager.insert(testDir, null);
			
			testDir.Name = "update YEAH";
			PersistentManager.manager.update(testDir, null);
		}
		
		/// <summary>
		/// Inserts a standalone resource, then updates it after changing only Comment.
		/// </summary>
		[Test]
		public void testUpdateResource()
		{
			XMAS.model.TextResource testResource = new XMAS.model.TextResource();
			testResource.Author = "Sam Writer";
			testResource.Comment = "none";
			testResource.Editor = "Sam";
			testResource.Name = "My essay";
			testResource.Publisher = "Me";
			testResource.Year = "2000";
			testResource.Text = "some text";
			
			PersistentManager.manager.insert(testResource, null);
			
			testResource.Comment = "changed does update work??";
			PersistentManager.manager.update(testResource, null);
		}
		
		/// <summary>
		/// An essay carries a Directory and a User but no resource. Its Text is set directly on the
		/// essay.
		/// </summary>
		[Test]
		public void testUpdateEssay()
		{
			User testUser = new User();
			testUser.UserName = "swriter";
			testUser.Password = "pass";
			testUser.FirstName = "firstName";
			testUser.LastName = "lastName";
			testUser.Email = "email@test.example";
			
			Directory testDir = new Directory();
			testDir.Name = "my dir";
			testDir.User = testUser;
			
			Essay testEssay = new Essay();
			testEssay.Name = "i will be erase";
			testEssay.Text = "some funky text";
			testEssay.Directory = testDir;
			testEssay.User = testUser;
			
			PersistentManager.manager.insert(testEssay, null);
			
			testEssay.Name = "update YEAH";
			PersistentManager.manager.update(testEssay, null);
		}
		#endregion
		
		#region delete tests
		/// <summary>
		/// Inserts and then deletes the same resource instance. The Comment text says the row
		/// should not be seen afterwards.
		/// </summary>
		[Test]
		public void testDeleteResource()
		{
			XMAS.model.TextResource testResource = new XMAS.model.TextResource();
			testResource.Author = "Sam Writer";
			testResource.Comment = "i am going to  be deleted, if you see me, something wrong";
			testResource.Editor = "Sam";
			testResource.Name = "My essay";
			testResource.Publisher = "Me";
			testResource.Year = "2000";
			testResource.Text = "some text";
			
			PersistentManager.manager.insert(testResource, null);
			
			PersistentManager.manager.delete(testResource, null);
		}
		
		/// <summary>
		/// Uses UserName "tuser", unlike the "swriter" used by the other user and directory tests.
		/// </summary>
		[Test]
		public void testDeleteUser()
		{
			User testUser = new User();
			testUser.UserName = "tuser";
			testUser.Password = "pass";
			testUser.FirstName = "firstName";
			testUser.LastName = "lastName";
			testUser.Email = "email@test.example";
			
			PersistentManager.manager.insert(testUser, null);
			// Written between the two calls, so the console output shows whether insert finished
			// before delete ran.
			Console.WriteLine("Inserted User test delete");
			PersistentManager.manager.delete(testUser, null);
		}

		[Test]
		public void testDeleteDirectory()
		{
			User testUser = new User();
			testUser.UserName = "swriter";
			testUser.Password = "pass";
			testUser.FirstName = "firstName";
			testUser.LastName = "lastName";
			testUser.Email = "email@test.example";
			Directory testDir = new Directory();
			testDir.Name = "i will be deleted";
			testDir.User = testUser;
			
			PersistentManager.manager.insert(testDir, null);
			
			PersistentManager.manager.delete(testDir, null);
		}

		/// <summary>
		/// The essay and its directory share one User object. Only the essay is passed to insert
		/// and delete.
		/// </summary>
		[Test]
		public void testDeleteEssay()
		{
			User testUser = new User();
			testUser.UserName = "tuser";
			testUser.Password = "pass";
			testUser.FirstName = "firstName";
			testUser.LastName = "lastName";
			testUser.Email = "email@test.example";
			
			Essay testEssay = new Essay();
			testEssay.Name = "I will be deleted";
			testEssay.User = testUser;
			
			Directory dir = new Directory();
			dir.Name = "my dir";
			dir.User = testUser;
			
			testEssay.Directory = dir;
			testEssay.Text = "HI";
			// The exception from insert is printed to the console and then rethrown, so the test
			// still fails when insert fails.
			try
			{
				PersistentManager.manager.insert(testEssay, null);
			}
			catch(Exception e)
			{
				Console.WriteLine(e);
				throw e;
			}
			// Reached only if insert did not throw. Delete then receives the same essay instance.
			Console.WriteLine("Inserted Essay");
			PersistentManager.manager.delete(testEssay, null);
		}
		#endregion
		/// <summary>
		/// Same setup as testDeleteEssay, but it stops after insert. It sits outside the regions.
		/// </summary>
		[Test]
		public void testInsertEssay()
		{
			User testUser = new User();
			testUser.UserName = "tuser";
			testUser.Password = "pass";
			testUser.FirstName = "firstName";
			testUser.LastName = "lastName";
			testUser.Email = "email@test.example";
			
			Essay testEssay = new Essay();
			testEssay.Name = "I will be deleted";
			testEssay.User = testUser;
			
			Directory dir = new Directory();
			dir.Name = "my dir";
			dir.User = testUser;
			
			testEssay.Directory = dir;
			testEssay.Text = "HI";
			// Prints any exception from insert to the console, then rethrows it so the test fails.
			try
			{
				PersistentManager.manager.insert(testEssay, null);
			}
			catch(Exception e)
			{
				Console.WriteLine(e);
				throw e;
			}
			Console.WriteLine("Inserted Essay");
		}
	}

}
