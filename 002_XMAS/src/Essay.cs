using System;
using System.Configuration;
using System.Data.SqlClient;

namespace XMAS
{
	/// <summary>
	/// An essay row of the Essays table. The lists read no text, so Text and Comments are read
	/// from the database the first time they are asked for; saving a renamed essay then keeps
	/// its text.
	/// </summary>
	public class Essay
	{
		private int essayID;
		private int ownerID;
		private User owner;
		private string title;
		private DateTime dateCreated;
		private DateTime dateModified;
		private Perms perms;
		private bool submitted;
		private string text = null;
		private string comments = null;
		private bool loaded = false;

		public Essay(int essayID, int userID, string title, DateTime dateCreated,
			DateTime dateModified, Perms perms, bool submitted)
		{
			this.essayID = essayID;
			this.ownerID = userID;
			this.owner = new User(userID);
			this.title = title;
			this.dateCreated = dateCreated;
			this.dateModified = dateModified;
			this.perms = perms;
			this.submitted = submitted;
		}

		public int EssayID
		{
			get { return essayID; }
		}

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		/// <summary>
		/// The HTML text. Setting a different text makes now the modified date.
		/// </summary>
		public string Text
		{
			get
			{
				if (!loaded) Load();
				return text;
			}
			set
			{
				if (value != Text)
					dateModified = DateTime.Now;
				text = value;
			}
		}

		public string Comments
		{
			get
			{
				if (!loaded) Load();
				return comments;
			}
		}

		public DateTime DateCreated
		{
			get { return dateCreated; }
		}

		public DateTime DateModified
		{
			get { return dateModified; }
		}

		public Perms Perms
		{
			get { return perms; }
			set { perms = value; }
		}

		public User Owner
		{
			get { return owner; }
		}

		public bool Submitted
		{
			get { return submitted; }
		}

		/// <summary>
		/// Only the owner may change and save the essay.
		/// </summary>
		public bool IsReadAndWriteAccessible(User user)
		{
			return user != null && user.ID == ownerID;
		}

		/// <summary>
		/// Reads Text and Comments of this essay.
		/// </summary>
		private void Load()
		{
			AppSettingsReader appreader = new AppSettingsReader();
			SqlConnection cn = new SqlConnection((string)appreader.GetValue("dbConn", typeof(string)));
			try
			{
				SqlCommand cmd = new SqlCommand("SELECT Text, Comments FROM Essays WHERE (EssayID = @essayid)", cn);
				cmd.Parameters.Add("@essayid", essayID);
				cn.Open();
				SqlDataReader rdr = cmd.ExecuteReader();
				string t = "", c = "";
				if (rdr.Read())
				{
					t = Convert.ToString(rdr["Text"]);
					c = Convert.ToString(rdr["Comments"]);
				}
				rdr.Close();
				text = t;
				comments = c;
				loaded = true;
			}
			finally
			{
				cn.Close();
			}
		}

		public override bool Equals(object obj)
		{
			Essay other = obj as Essay;
			return other != null && other.essayID == essayID;
		}

		public override int GetHashCode()
		{
			return essayID;
		}

		public override string ToString()
		{
			return title;
		}
	}
}
