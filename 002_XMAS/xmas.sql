-- XMAS database: the schema and its first rows (SQLite).
-- The SQL Server replacement (stubs/SqlServer) runs this file when the database named by dbConn
-- does not exist yet. Text that the program compares or sorts is COLLATE NOCASE, as SQL Server's
-- default collation was. Identity columns are INTEGER PRIMARY KEY AUTOINCREMENT, so ids are never
-- reused.

-- Users, their groups and preferences
CREATE TABLE Users (
	UserID INTEGER PRIMARY KEY AUTOINCREMENT,
	UserName NVARCHAR(50) COLLATE NOCASE NOT NULL,
	Password NVARCHAR(50) COLLATE NOCASE,
	FirstName NVARCHAR(50),
	MiddleName NVARCHAR(50),
	LastName NVARCHAR(50) COLLATE NOCASE,
	Email NVARCHAR(200),
	isAdmin BIT NOT NULL DEFAULT 0,
	isEditor BIT NOT NULL DEFAULT 0,
	IsDeleted BIT NOT NULL DEFAULT 0);

CREATE TABLE UsersOnline (
	UsersOnlineID INTEGER PRIMARY KEY AUTOINCREMENT,
	UserID INT NOT NULL,
	IPAddress NVARCHAR(50));

CREATE TABLE UserPreferences (
	userid INT NOT NULL,
	name NVARCHAR(50) COLLATE NOCASE NOT NULL,
	value NTEXT);

CREATE TABLE UserHomePages (
	UserID INT NOT NULL,
	HomePage NVARCHAR(400));

CREATE TABLE UserGroups (
	UserGroupID INTEGER PRIMARY KEY AUTOINCREMENT,
	Name NVARCHAR(200) COLLATE NOCASE,
	Description NVARCHAR(200),
	Perms NVARCHAR(10) COLLATE NOCASE);

CREATE TABLE UserGroups_Users (
	UserGroupID INT NOT NULL,
	UserID INT NOT NULL);

CREATE TABLE UserGroups_Resources (
	ResourceID INT NOT NULL,
	UserGroupID INT NOT NULL);

CREATE TABLE UserGroups_Discussions (
	DiscussionID INT NOT NULL,
	UserGroupID INT NOT NULL);

-- Resources: Type is 'dvd', 'video', 'text', 'image' or 'url'
CREATE TABLE Resources (
	ResourceID INTEGER PRIMARY KEY AUTOINCREMENT,
	Type NVARCHAR(10) COLLATE NOCASE NOT NULL,
	Title NVARCHAR(200) COLLATE NOCASE,
	Comment NTEXT);

CREATE TABLE ResourcesDVD (
	ResourceID INT NOT NULL,
	DVDUniqueID NVARCHAR(50) COLLATE NOCASE,
	Cast NTEXT,
	Director NVARCHAR(200),
	Language NVARCHAR(50));

CREATE TABLE ResourcesText (
	ResourceID INT NOT NULL,
	Format NVARCHAR(10),
	Data NTEXT,
	Author NVARCHAR(200),
	Editor NVARCHAR(200),
	Year NVARCHAR(50),
	Publisher NVARCHAR(200),
	DateModified DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')));

CREATE TABLE ResourcesImage (
	ResourceID INT NOT NULL,
	url NVARCHAR(400) COLLATE NOCASE,
	DateModified DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')));

CREATE TABLE ResourcesURL (
	ResourceID INT NOT NULL,
	Title NVARCHAR(200) COLLATE NOCASE,
	Comment NTEXT,
	URL NVARCHAR(400) COLLATE NOCASE);

CREATE TABLE ResourcesVideo (
	ResourceID INT NOT NULL,
	Title NVARCHAR(200) COLLATE NOCASE,
	Director NVARCHAR(200),
	Cast NTEXT,
	Location NVARCHAR(400));

-- The table-valued function GetResourcesData(@userid, @type): the ids of the resources of that
-- type that are linked to a group the user belongs to. The replacement turns a call into a select
-- on this view, its first columns being the parameters.
CREATE VIEW GetResourcesData AS
	SELECT DISTINCT UserGroups_Users.UserID AS UserID, Resources.Type AS Type, Resources.ResourceID AS ResourceID
	FROM Resources
	INNER JOIN UserGroups_Resources ON UserGroups_Resources.ResourceID = Resources.ResourceID
	INNER JOIN UserGroups_Users ON UserGroups_Users.UserGroupID = UserGroups_Resources.UserGroupID;

-- Clips, essays and discussions
CREATE TABLE Clips (
	ClipID INTEGER PRIMARY KEY AUTOINCREMENT,
	ResourceID INT NOT NULL,
	Title NVARCHAR(200) COLLATE NOCASE,
	Comment NVARCHAR(7000),
	PositionStart NVARCHAR(200),
	PositionEnd NVARCHAR(20),
	DateModified DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
	UserID INT NOT NULL,
	Perms NVARCHAR(10) COLLATE NOCASE,
	DirectoryID INT);

CREATE TABLE ClipImageData (
	ID INTEGER PRIMARY KEY AUTOINCREMENT,
	ClipData NTEXT);

CREATE TABLE Essays (
	EssayID INTEGER PRIMARY KEY AUTOINCREMENT,
	UserID INT NOT NULL,
	Title NVARCHAR(50) COLLATE NOCASE,
	DateCreated DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
	DateModified DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
	EssayDirectoryID INT,
	Perms NVARCHAR(10) COLLATE NOCASE NOT NULL DEFAULT 'private',
	Submitted BIT NOT NULL DEFAULT 0,
	Comments NVARCHAR(7000),
	Text NTEXT);

CREATE TABLE Discussions (
	DiscussionID INTEGER PRIMARY KEY AUTOINCREMENT,
	Title NVARCHAR(200) COLLATE NOCASE,
	Comment NVARCHAR(200));

CREATE TABLE Postings (
	PostingID INTEGER PRIMARY KEY AUTOINCREMENT,
	DiscussionID INT NOT NULL,
	ReplyTo INT,
	UserID INT NOT NULL,
	DateModified DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
	Title NVARCHAR(200),
	Body NTEXT,
	OriginalMessage NTEXT,
	NumberTimesEdited INT NOT NULL DEFAULT 0);

CREATE TABLE Postings_Clips (
	PostingID INT NOT NULL,
	ClipID INT NOT NULL);

-- The model tables (XMAS.model.PersistentManager)
CREATE TABLE UserModel (
	userId INTEGER PRIMARY KEY AUTOINCREMENT,
	email NVARCHAR(200),
	lastName NVARCHAR(50),
	firstName NVARCHAR(50),
	password NVARCHAR(50),
	userName NVARCHAR(50) COLLATE NOCASE);

CREATE TABLE DirectoryModel (
	directoryId INTEGER PRIMARY KEY AUTOINCREMENT,
	name NVARCHAR(50) COLLATE NOCASE,
	userId INT,
	parentId INT,
	[public] BIT NOT NULL DEFAULT 0);

CREATE TABLE ResourceModel (
	resourceId INTEGER PRIMARY KEY AUTOINCREMENT,
	name NVARCHAR(250) COLLATE NOCASE,
	comment NTEXT,
	resourceType INT,
	[cast] NTEXT,
	director NTEXT,
	dvdUniqueId BIGINT,
	year NVARCHAR(50),
	url NVARCHAR(400),
	author NVARCHAR(250),
	publisher NVARCHAR(250),
	text NTEXT,
	editor NVARCHAR(250));

CREATE TABLE ClipModel (
	clipId INTEGER PRIMARY KEY AUTOINCREMENT,
	name NVARCHAR(250) COLLATE NOCASE,
	start NVARCHAR(250),
	[end] NVARCHAR(250),
	userId INT,
	resourceId INT,
	directoryId INT,
	clipType INT,
	data NTEXT,
	comment NTEXT);

CREATE TABLE EssayModel (
	essayId INTEGER PRIMARY KEY AUTOINCREMENT,
	userId INT,
	name NVARCHAR(250) COLLATE NOCASE,
	directoryId INT,
	text NTEXT);

CREATE TABLE GroupModel (
	groupId INTEGER PRIMARY KEY AUTOINCREMENT,
	name NVARCHAR(250) COLLATE NOCASE,
	admin BIT NOT NULL DEFAULT 0,
	editor BIT NOT NULL DEFAULT 0);

CREATE TABLE Group_User_Mapping (
	userid INT NOT NULL,
	groupId INT NOT NULL);

-- First rows: the administrator (user name admin, password admin) and the user that owns the
-- clips attached to discussion postings (FileUtility.GetDiscussionUserID). With no password,
-- DiscussionUser can't log in.
INSERT INTO Users (UserName, Password, FirstName, LastName, isAdmin) VALUES ('admin', 'admin', 'XMAS', 'Administrator', 1);
INSERT INTO UserHomePages (UserID, HomePage) VALUES (last_insert_rowid(), NULL);
INSERT INTO Users (UserName, FirstName, LastName) VALUES ('DiscussionUser', 'Discussion', 'User');
