/*
 * Represents one row of the Resources table, reading Type, Title and Comment from the SQL Server
 * database named by the dbConn app setting. The id-only constructor loads at once, while the
 * id-and-title constructor defers loading until Type or Comment is read. Equality and hashing use
 * only the id.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.ComponentModel;

namespace XMAS
{
		public class Resource
		{
				/// <summary>
				/// None doubles as "not yet loaded" in the Type getter and as "unknown type text"
				/// from TypeFromString.
				/// </summary>
				public enum ResourceType { DVD, Video, Text, Image, URL, None };

				private int intResourceID = 0;
				private ResourceType rstType = ResourceType.None;
				private string strTitle = null;
				private string strComment = null;

				[BrowsableAttribute(false)] public int ID
				{                get{ return intResourceID; }	}
				public ResourceType Type
				{
						get
						{
								// A resource made with an id and title loads here on the first
								// Type read.
								if (rstType == ResourceType.None)
								{											
										GetDataFromDatabase();
								}
								return rstType;
						}
				}
				public string Title {
						get
						{
								if (strTitle == null)
								{
										GetDataFromDatabase();
								}
								return strTitle; 
						}
						
						set
						{
							
						}

				}
				public string Comment { 
						get
						{
								if (strComment == null)
								{
										GetDataFromDatabase();
								}
								return strComment; 
						}
						
						set
						{
							
						}
				}

				public Resource(int id)
				{
					intResourceID = id;
								GetDataFromDatabase ();
				}

				public Resource(int id, string title)
				{
						intResourceID = id;
						strTitle = title;
				}

				private void GetDataFromDatabase()
				{
						AppSettingsReader asr = new AppSettingsReader();
						SqlConnection sconDatabase = new SqlConnection((string)asr.GetValue("dbConn", typeof(System.String)));
						string strQuery = "SELECT Type, Title, Comment FROM Resources WHERE (ResourceID = @resourceid)";
						SqlCommand scmdGetRow = new SqlCommand(strQuery, sconDatabase);
						// The id is bound as a parameter rather than joined into the query text.
						scmdGetRow.Parameters.Add("@resourceid", intResourceID);
						try
						{
								sconDatabase.Open();
								SqlDataReader sdrResult = scmdGetRow.ExecuteReader();
								// If no row matches, the fields keep their old values and rstType
								// stays None, which the check below turns into
								// InvalidResourceException.
								while (sdrResult.Read())
								{
										rstType = TypeFromString(sdrResult["Type"].ToString());
										strTitle = sdrResult["Title"].ToString();
										strComment = sdrResult["Comment"].ToString();
								}

								
						}
						catch (Exception e)                      {
								throw e;
						}
						finally
						{
								// Runs whether or not the query threw, so the connection is always
								// closed.
								sconDatabase.Close();
								sconDatabase.Dispose();
						}
						// Both a missing row and an unrecognised Type value end here, for example
						// a row whose Type is "audio".
						if (rstType == ResourceType.None)
						{
								Console.WriteLine("INVALID RESOURCE TYPE on RESOURCE ID: " + intResourceID);
								throw new InvalidResourceException();
						}
				}

				public static ResourceType TypeFromString(string strType)
				{
						ResourceType rstReturn = ResourceType.None;

						// Matching is case-insensitive, so "DVD" and "dvd" both give DVD; any
						// other text returns None.
						switch (strType.ToLower())
						{
								case "dvd":
										rstReturn = ResourceType.DVD;
										break;
								case "video":
										rstReturn = ResourceType.Video;
										break;
								case "text":
										rstReturn = ResourceType.Text;
										break;
								case "image":
										rstReturn = ResourceType.Image;
										break;
								case "url":
										rstReturn = ResourceType.URL;
										break;
						}
						return rstReturn;
				}
				public override bool Equals(object other)
				{
						if (other is Resource)
						{
							Resource otherResource = other as Resource;
							return (otherResource.intResourceID == intResourceID);
						}
						else
							return false;
				}
				public override int GetHashCode()
				{
						// Matches Equals: two resources with the same id hash alike and compare
						// equal even if their titles differ.
						return intResourceID;
				}

				public override string ToString()
				{
						// Returns the stored title without loading, which is the constructor's
						// title or the value the database gave.
						return strTitle;
				}

		}
		public class InvalidResourceException : Exception
		{
				public override string Message
				{
						get{return "Unable to locate resource in database.";}
				}
		}
}
