/*
 * Pairs one Group with one User. Group.Add creates these with both ends set; persist does nothing,
 * and isInDb is a plain settable flag.
 */
namespace XMAS.model
{
	/// <summary>
	/// Links a user to a group.
	/// </summary>
	public class GroupUserPair : IPersistent
	{
		private Group g;
		private User u;

		public Group Group {get{return g;} set{g = value;}}
		public User User {get{return u;} set{u = value;}}

		#region IPersistent Members

		private bool bInDb = false;

		public void persist()
		{
		}

		public bool isInDb
		{
			get{return bInDb;}
			set{bInDb = value;}
		}
		#endregion
	}
}
