/*
 * Plain data holder for a user's id, login fields, name, email and group list, implementing
 * IPersistent. Its isInDb flag records whether the user is known to be stored; it starts false and
 * changes only when a caller sets it.
 */
using System.Collections;

namespace XMAS.model
{
	/// <summary>
	/// Summary description for User.
	/// </summary>
	public class User : IPersistent
	{
		
		
		private int id;
		private string userName;
		private string password;
		private string firstName;
		private string lastName;
		private string email;
		private ArrayList groups;

		private bool bInDb = false;
		public int Id 
		{
			get{ return id;}
			set{ id = value;}
		}
		public string UserName 
		{
			get{ return userName;}
			set{ userName = value;}
		}
		public string Password 
		{
			get{ return password;}
			set{ password = value;}
		}
		public string Email 
		{
			get{ return email;}
			set{ email = value;}
		}
		public string FirstName 
		{
			get{ return firstName;}
			set{ firstName = value;}
		}
		public string LastName 
		{
			get{ return lastName;}
			set{ lastName = value;}
		}
		public ArrayList Groups 
		{
			get{ return groups;}
			set{ groups = value;}
		}

		public void persist()
		{
		}

		public bool isInDb
		{
			set{bInDb = value;}
			get{return bInDb;}
		}


	}
}
