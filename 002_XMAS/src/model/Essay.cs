namespace XMAS.model
{
	/// <summary>
	/// Used to represent an essay object in the (DH)Workbench
	/// </summary>
	public class Essay : IPersistent
	{
		//The id corresponding to the database ID
		private int id;
		//The name of the essay. Never used
		private string name;
		//THe Essay text as RTF (File stream)
		private string text;
		//The user that actually created the essay or the user object.
		private User user;
		//The directory associated with this Essay.
		private model.Directory directory;

		/// <summary>
		/// Id property from the DB
		/// </summary>
		public int Id
		{
			// Defaults to 0 until a caller assigns the database id.
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		/// <summary>
		/// Name of the Essay is never used but reserved for future use
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Text of the Essay as RTF represented as binary stream, gets and sets the actual text
		/// </summary>
		public string Text
		{
			get
			{
				return text;
			}
			// Stored and returned as given with no conversion, so callers must supply RTF and
			// expect RTF back.
			set
			{
				text = value;
			}
		}

		/// <summary>
		/// Gets or Sets the user object that is associated with this essay
		/// </summary>
		public User User
		{
			get
			{
				return user;
			}
			set
			{
				user = value;
			}
		}

		/// <summary>
		/// Gets or Sets the directory
		/// </summary>
		public model.Directory Directory
		{
			get
			{
				return directory;
			}
			set
			{
				directory = value;
			}
		}

		public void persist()
		{
		}

		/// <summary>
		/// Whether this object is in the DB or not.
		/// </summary>
		public bool isInDb
		{
			// Separate from Id. A new Essay reports false here even after Id is assigned, until a
			// caller sets this.
			get
			{
				return this.bInDb; 
			}
			set
			{
				bInDb = value;
			}
		}
		private bool bInDb = false;
	}
}
