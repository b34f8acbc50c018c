/*
 * Holds one clip of a resource (its range, title, comment, owner and time of change) and converts
 * it to and from an HTML anchor placed in an essay. The constructor loads the parent Resource by
 * ID and records in Valid whether that worked. EssayRepresentation writes the clip's fields as
 * '/'-separated segments of an href whose scheme is the resource type. isClip and
 * FromEssayRepresentation read such an href back, and the latter builds a new Clip for the current
 * user. ImageHTMLRepSrc maps the resource type to an icon path under the program's XMAS folder.
 */
using System;
using XMAS;

namespace XMAS
{
	public class Clip
	{
		/// <summary>
		/// False when the Resource constructor threw InvalidResourceException; rscParent is then
		/// null.
		/// </summary>
		private bool isValid;
		private int intClipID = 0;
		private string strStart = null;
		private string strEnd = null;
		private Resource rscParent = null;
		private string strTitle = null;
		private string strComment = null;
		/// <summary>
		/// Backing field of Shared; no constructor argument sets it, so it starts at 0.
		/// </summary>
		private int ProfShared = 0;
		private DateTime datDateModified = DateTime.MinValue;

		private int intUserID = -1;
		/// <summary>
		/// A missing resource does not throw here: the exception is traced and the clip is kept
		/// with Valid false and no parent, so callers must check Valid before using ParentResource.
		/// </summary>
		public Clip(int id, int resID,
			string title, string comment,
			string start, string end, int userID, DateTime modified)
		{
			strStart = start;
			strEnd = end;
			try
			{
				rscParent = new XMAS.Resource(resID);
				isValid = true;
			}
			catch (XMAS.InvalidResourceException err)
			{
				System.Diagnostics.Trace.WriteLine(err, "EXCEPTION");
				rscParent = null;
				isValid = false;
			}
			strComment = comment;
			strTitle = title;
			intClipID = id;
			intUserID = userID;
			datDateModified = modified;
			ProfShared = 0;
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		[System.ComponentModel.DescriptionAttribute("The clip's unique identifier")]
		public int ID
		{
			get { return intClipID; }
			set { intClipID = value; }
		}


		[System.ComponentModel.BrowsableAttribute(false)]
		public Resource ParentResource
		{
			get { return rscParent; }
		}
		[System.ComponentModel.DescriptionAttribute("Date the clip was last modified")]
		public System.DateTime DateModified
		{
			get { return datDateModified; }
			set { }
		}
		[System.ComponentModel.DescriptionAttribute("The start of the clip")]
		public string Start
		{
			get { return strStart; }
			set { }
		}
		[System.ComponentModel.DescriptionAttribute("The end of the clip")]
		public string End
		{
			get { return strEnd; }
			set { }
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public int UserID
		{
			get { return intUserID; }
		}
		public string Comment
		{
			get { return strComment; }
			set { strComment = value; }
		}
		public string Title
		{
			get { return strTitle; }
			set
			{
				// A title for which FileUtility.ClipExists returns true is ignored without notice,
				// and the old title stays in place.
				if (XMAS.FileUtility.ClipExists(value)) return;
				strTitle = value;
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public bool Valid
		{
			get { return isValid; }
		}
		public int Shared
		{
			get { return ProfShared; }
			set { ProfShared = value; }
		}

		[System.ComponentModel.BrowsableAttribute(false)]
		public string EssayRepresentation
		{
			get
			{
				String staticRep =
					"<br><br>" +
					"<a name='{6}' href='{7}://{1}/{2}{3}/{6}/{9}/' >{5}</a> {8}" +
					"<br><br>";
				String displayedName = "";
				String end = "", displayType = "", combinedComment = "", combinedTitle = "", italicComment = "";
				if (this.Title == null || this.Title == "")
					displayedName = "[untitled clip!!]";
				else
					displayedName = "[<b>" + ParentResource.Type.ToString().ToUpper() + ":</b>  " + System.Net.WebUtility.HtmlEncode(Title) + "]";
				// URL resources get no end segment, which is why FromEssayRepresentation reads a
				// webpage title one field earlier.
				if (ParentResource.Type == XMAS.Resource.ResourceType.URL)
				{
					end = "";
					displayType = "webpage";
				}
				else
				{
					end = "/" + System.Net.WebUtility.HtmlEncode(End);
					displayType = ParentResource.Type.ToString();
				}

				// The name and href attributes are delimited by single quotes, so apostrophes are
				// written as &rsquo;.
				combinedComment = EncodeAttributeText(strComment);
				// A '/' would split the href into extra fields, so it is written as '|'.
				// FromEssayRepresentation turns '|' in the comment and the title back into '/'.
				combinedComment = combinedComment.Replace("/", "|");
				// CRLF becomes <br> so the comment stays within one href; FromEssayRepresentation
				// turns <br> back into CRLF.
				combinedComment = combinedComment.Replace("\r\n", "<br>");
				combinedTitle = EncodeAttributeText(Title);
				combinedTitle = combinedTitle.Replace("/", "|");
				// The visible comment after the link keeps its '/' characters, since it is not
				// parsed back.
				italicComment = "<i>" + System.Net.WebUtility.HtmlEncode(strComment).Replace("\r\n", "<br>")
					+ "</i>";

				return String.Format(staticRep, this.ParentResource.Type,
					ParentResource.ID, System.Net.WebUtility.HtmlEncode(Start), end,
					System.Environment.CurrentDirectory,
					displayedName, combinedTitle,
					displayType, italicComment, combinedComment);
			}
		}
		// encodes text for an attribute value, writing apostrophes as &rsquo;
		private static string EncodeAttributeText(string text)
		{
			return System.Net.WebUtility.HtmlEncode(text)
				.Replace("&#39;", "&rsquo;").Replace("'", "&rsquo;");
		}

		internal string ImageHTMLRepSrc
		{
			get
			{
				// Invalid clips have no parent resource to take a type from, so they get a fixed
				// relative image name.
				if (this.Valid)
				{
					// Backslashes are read as '/', so "C:\x\XMAS\bin" is taken as "C:/x/XMAS/bin".
					string home = System.Environment.CurrentDirectory.Replace('\\', '/');
					int index = home.IndexOf("/XMAS/", 0, home.Length);
					// Adding 6, the length of "/XMAS/", keeps the path up to and including that
					// folder, so "C:/x/XMAS/bin" becomes "C:/x/XMAS/images/DVD.gif" for a DVD
					// resource.
					home = home.Substring(0, index + 6);
					home += "images/{0}.gif";
					return String.Format(home,
						this.ParentResource.Type);
				}
				else return "invalid.gif";
			}
		}

		// takes an essay href and returns if it is a clip or not
		public static bool isClip(string clipHref)
		{
			// The href must contain a colon; with none, IndexOf gives -1 and Substring throws
			// ArgumentOutOfRangeException.
			int colon = clipHref.IndexOf(":");
			string displayResType = clipHref.Substring(0, colon).ToLower().Trim();

			switch (displayResType)
			{
				case "dvd":
					return true;
				case "image":
					return true;
				case "text":
					return true;
				case "video":
					return true;
				case "url":
					return true;
				case "webpage":
					String[] fields = clipHref.Split(new char[] {'/'}, 4);
					if (fields.Length != 4) return false;
					if (System.Text.RegularExpressions.Regex.IsMatch(fields[2],
						@"\d+", System.Text.RegularExpressions.RegexOptions.None))
						return true;

					break;
			}

			return false;
		}

		// extracts the values stored in the essay link and generates and returns
		// a clip that represents it
		public static Clip FromEssayRepresentation(string clipHref, string name)
		{
			// As in isClip, an href without a colon makes Substring throw.
			int colon = clipHref.IndexOf(":");
			string displayRes = clipHref.Substring(0, colon).ToLower().Trim();
			Clip toReturn = null;
			char[] delim = new char[] {'/'};
			clipHref = clipHref.Substring(colon + 3);
			string[] fields = clipHref.Split(delim);
			// Non-numbers throw FormatException.
			int resID = System.Convert.ToInt32(fields[0]);
			string start = fields[1];
			// A webpage link is written without an end segment: its end is empty and its title
			// and comment come one field earlier.
			int titleIndex = (displayRes == "webpage" ? 2 : 3);
			string end = (titleIndex == 3 ? fields[2] : "");
			// Missing title or comment fields become empty strings instead of throwing.
			string displayName = (fields.Length > titleIndex ? fields[titleIndex] : "");
			string strComment = (fields.Length > titleIndex + 1 ? fields[titleIndex + 1] : "");
			displayName = displayName.Replace("%20", " ");
			strComment = strComment.Replace("%20", " ");
			strComment = strComment.Replace("|", "/");
			strComment = strComment.Replace("<br>", "\r\n");
			// A non-null name replaces the title read from the href.
			if (name != null)
				displayName = name;
			// The title's '/' was written as '|', in the href and in the anchor name alike.
			displayName = displayName.Replace("|", "/");
			// The new clip has ID 0, belongs to the current user and is stamped with the present
			// time; its resource is loaded by ID, so Valid is false if loading that resource
			// threw.
			toReturn = new Clip(0, resID,
				displayName, strComment,
				start, end, XMAS.UserInfo.getCurrentUser().ID,
				DateTime.Now);
			return toReturn;
		}
	}

	/// <summary>
	/// Reports a clip that could not be found; its message is fixed and takes no details.
	/// </summary>
	public class InvalidClipException : System.Exception
	{
		public InvalidClipException()
		{
		}

		public override string Message
		{
			get { return "Unable to locate clip in database."; }
		}
	}
}
