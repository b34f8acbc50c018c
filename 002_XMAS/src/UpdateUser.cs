using System;

namespace XMAS
{
	/// <summary>
	/// Edits a user: set User before ShowDialog. The form and the saving are AddEditUser's.
	/// </summary>
	public class UpdateUser : AddEditUser
	{
		public UpdateUser()
		{
			this.Text = "Edit User";
		}

		/// <summary>
		/// the user to show and save
		/// </summary>
		public User User
		{
			set { user = value; }
		}
	}
}
