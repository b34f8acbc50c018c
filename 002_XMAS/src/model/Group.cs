/*
 * A group of users with an ID, a name, and admin and editor flags. Members are stored as
 * GroupUserPair links that Add and Remove keep, and enumerating the group yields the linked User
 * objects. persist does nothing, and isInDb is a plain settable flag.
 */
using System;
using System.Collections;
using System.Data.SqlClient;

namespace XMAS.model
{
	/// <summary>
	/// A group of users with admin and editor flags.
	/// </summary>
	public class Group : IPersistent, IEnumerable
	{
		/// <summary>
		/// Instantiates a new Group.
		/// </summary>
		public Group() {}

		private int id;

		public int Id
		{
			get {return id;}
			set {id = value;}
		}

		private String name;
		
		public String Name
		{
			get {return name;}
			set {name = value;}
		}

		/// <summary>
		/// Holds GroupUserPair objects, not User objects.
		/// </summary>
		internal ArrayList users = new ArrayList();
		/// <summary>
		/// enables iterating over the users in this group
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			// The users are copied into an array first, so the enumerator walks a snapshot taken
			// at call time.
			User[] u = new User[users.Count];
			int i = 0;
			foreach (GroupUserPair p in users)
			{
				u[i++] = p.User;
			}
			return u.GetEnumerator();
		}

		/// <summary>
		/// There is no duplicate check: adding the same user twice creates two pairs.
		/// </summary>
		public void Add(User user)
		{
			GroupUserPair p = new GroupUserPair();
			p.User = user;
			p.Group = this;
			users.Add(p);
		}

		public void Remove(User user)
		{
			GroupUserPair toRemove = null;
			foreach(GroupUserPair p in users)
			{
				// Matching uses User.Equals, and only the first matching pair is removed.
				if (p.User.Equals(user))
				{
					toRemove = p;
					break;
				}
			}
			if (toRemove != null)
				users.Remove(toRemove);
		}


		private bool bAdmin = false;
		private bool bEditor = false;
		private bool bInDb = false;

		public bool IsAdmin { get{return bAdmin;} set{bAdmin = value;} }
		public bool IsEditor { get{return bEditor;} set{bEditor = value;} }

		#region IPersistent Members

		public void persist()
		{
		}

		public bool isInDb
		{
			get {return bInDb;}
			set {bInDb = value;}
		}

		#endregion

	}
}
