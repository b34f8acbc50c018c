using System;
using System.Collections;

namespace XMAS.model
{
	/// <summary>
	/// a folder of a user's clips and essays; a directory without parent is a root
	/// </summary>
	public class Directory : IPersistent
	{
		private int id;	// primary key
		private string name;
		private User user;	// directory's owner
		private Directory parent;	// null for a root directory
		private bool bPublic = false;
		private ArrayList childDirectories = new ArrayList();
		private bool bInDb = false;

		public Directory()
		{
		}

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public User User
		{
			get { return user; }
			set { user = value; }
		}

		public Directory Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		public bool Public
		{
			get { return bPublic; }
			set { bPublic = value; }
		}

		/// <summary>
		/// Never null; PersistentManager deletes these before their parent.
		/// </summary>
		public ArrayList ChildDirectories
		{
			get { return childDirectories; }
		}

		// IPersistent
		public void persist()
		{
			if (isInDb) PersistentManager.manager.update(this, null);
			else PersistentManager.manager.insert(this, null);
		}

		public bool isInDb
		{
			get { return bInDb; }
			set { bInDb = value; }
		}
	}
}
