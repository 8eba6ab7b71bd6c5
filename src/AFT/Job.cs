/*
 * Holds the settings of one file-transfer job: source and destination locations, file extensions,
 * archive and overwrite flags, date filters, folder deletion and thread count. Most FTJob setters
 * store the new value first and then raise FTJobChanged with the property name, the old value and
 * the new value, so a listener reading the job sees the change already applied. Location ties a
 * name and directory to a Connection, and Archive and Duplicates each wrap a single Location.
 * Validate checks the job's two locations against a JobWizardState and throws on a conflict.
 */
using System;

using com.lorvatra.common.files;
using com.lorvatra.aft.ui;

namespace com.lorvatra.aft
{
	/// <summary>
	/// Carries one change notification; Attribute is the literal property name, and both values are
	/// boxed as object, so handlers must cast.
	/// </summary>
	public struct FTJobChangedEventArgs
	{
		public string Attribute;
		public object ValueBefore;
		public object ValueAfter;

		public FTJobChangedEventArgs(string attribute, object valueBefore, object valueAfter)
		{
			Attribute = attribute;
			ValueBefore = valueBefore;
			ValueAfter = valueAfter;
		}
	}

	public class FTJob
	{
		/// <summary>
		/// Stays null while nobody is subscribed, which is why every setter checks it before
		/// invoking.
		/// </summary>
		private FTJobChangedEventHandler eventHandler;

		/// <summary>
		/// The explicit accessors just combine and remove delegates on the private field, so only
		/// this class can raise the event.
		/// </summary>
		public event FTJobChangedEventHandler FTJobChanged
		{
			add
			{
				eventHandler += value;
			}

			remove
			{
				eventHandler -= value;
			}
		}

		private string name;
		public string Name
		{
			get { return name; }

			set	
			{ 
				// The event fires on every assignment, even when the new value equals the old one.
				string oldValue = this.name;
				this.name = value;
				if(eventHandler != null)
				{
					eventHandler(this, new FTJobChangedEventArgs("Name", oldValue, this.name)); 
				}
			}
		}

		private Location srcLocation;
		public Location SrcLocation
		{
			get { return srcLocation; }
			set	
			{ 
				Location oldValue = this.srcLocation;
				this.srcLocation = value;
				if(eventHandler != null)
				{
					eventHandler(this, new FTJobChangedEventArgs("SrcLocation", oldValue, this.srcLocation)); 
				}
			}
		}

		private Location destLocation;
		public Location DestLocation
		{
			get { return destLocation; }

			set	
			{ 
				Location oldValue = this.destLocation;
				this.destLocation = value;
				if(eventHandler != null)
				{
					eventHandler(this, new FTJobChangedEventArgs("DestLocation", oldValue, this.destLocation)); 
				}
			}
		}

		private string rdyFileExtension;
		public string RdyFileExtension
		{
			get { return rdyFileExtension; }

			set	
			{ 
				string oldValue = this.rdyFileExtension;
				this.rdyFileExtension = value;
				if(eventHandler != null)
				{
					eventHandler(this, new FTJobChangedEventArgs("RdyFileExtension", oldValue, this.rdyFileExtension)); 
				}
			}
		}

		private string mainFileExtension;
		public string MainFileExtension
		{
			get { return mainFileExtension; }
			set	
			{ 
				string oldValue = this.mainFileExtension;
				this.mainFileExtension = value;

				if(eventHandler != null)
				{
					eventHandler(this, new FTJobChangedEventArgs("MainFileExtension", oldValue, this.mainFileExtension)); 
				}
			}
		}
		

		private bool archived;
		public bool Archived
		{
			get { return archived; }
			set	
			{ 
				bool oldValue = this.archived;
				this.archived = value;
				if(eventHandler != null)
				{
					eventHandler(this, new FTJobChangedEventArgs("Archived", oldValue, this.archived)); 
				}

			}
		}

		/// <summary>
		/// Defaults to true; neither constructor assigns it, so a new job always starts active.
		/// </summary>
		private bool active = true;
		public bool Active
		{
			get { return active; }
			set	
			{ 
				bool oldValue = this.active;
				this.active = value;
				if(eventHandler != null)
				{
					eventHandler(this, new FTJobChangedEventArgs("Active", oldValue, this.active)); 
				}
			}
		}
		
		/// <summary>
		/// The parameterized constructor overwrites this default with its argument.
		/// </summary>
		private bool overwriteFile = true;
		public bool OverwriteFile
		{
			get { return overwriteFile; }
			set	
			{ 
				bool oldValue = this.overwriteFile;
				this.overwriteFile = value;
				if(eventHandler != null)
				{
					eventHandler(this, new FTJobChangedEventArgs("OverwriteFile", oldValue, this.overwriteFile)); 
				}
			}
		}
		
		private string srcFolderType;
		public string SrcFolderType
		{
			get { return srcFolderType; }
			set	
			{ 
				string oldValue = this.srcFolderType;
				this.srcFolderType = value;
				if(eventHandler != null)
				{
					eventHandler(this, new FTJobChangedEventArgs("SrcFolderType", oldValue, this.srcFolderType)); 
				}
			}
		}
		
		private string referenceDate;
		public string ReferenceDate
		{
			get { return referenceDate; }
			set	
			{ 
				string oldValue = this.referenceDate;
				this.referenceDate = value;
				if(eventHandler != null)
				{
					eventHandler(this, new FTJobChangedEventArgs("ReferenceDate", oldValue, this.referenceDate)); 
				}
			}
		}
		
		private string mask;
		public string Mask
		{
			get { return mask; }
			set	
			{ 
				string oldValue = this.mask;
				this.mask = value;
				if(eventHandler != null)
				{
					eventHandler(this, new FTJobChangedEventArgs("Mask", oldValue, this.mask)); 
				}
			}
		}
		
		private int daysBefore;
		public int DaysBefore
		{
			get { return daysBefore; }
			set	
			{ 
				int oldValue = this.daysBefore;
				this.daysBefore = value;
				if(eventHandler != null)
				{
					// DaysBefore reports both values as strings, so a handler receives "3" rather
					// than a boxed int 3.
					eventHandler(this, new FTJobChangedEventArgs("DaysBefore", oldValue.ToString(), this.daysBefore.ToString())); 
				}
			}
		}
		
		/// <summary>
		/// FileTransferOrder and FolderTransferOrder are plain properties; changing them raises no
		/// FTJobChanged event.
		/// </summary>
		private string fileTransferOrder;
		public string FileTransferOrder
		{
			get { return fileTransferOrder; }
			set	{ fileTransferOrder = value; }
		}
		private string folderTransferOrder;
		public string FolderTransferOrder
		{
			get { return folderTransferOrder; }
			set	{ folderTransferOrder = value; }
		}
		
		private int daysAfter;
		public int DaysAfter
		{
			get { return daysAfter; }
			set	
			{ 
				int oldValue = this.daysAfter;
				this.daysAfter = value;
				if(eventHandler != null)
				{
					eventHandler(this, new FTJobChangedEventArgs("DaysAfter", oldValue.ToString(), this.daysAfter.ToString())); 
				}
			}
		}
			
		/// <summary>
		/// Starts as the string "no" until a caller assigns another value.
		/// </summary>
		private string deleteFolder = "no";
		public string DeleteFolder
		{
			get { return deleteFolder; }
			set	
			{ 
				string oldValue = this.deleteFolder;
				this.deleteFolder = value;
				if(eventHandler != null)
				{
					eventHandler(this, new FTJobChangedEventArgs("DeleteFolder", oldValue, this.deleteFolder)); 
				}
			}
		}
		
		/// <summary>
		/// Starts at -1 until a caller assigns another value.
		/// </summary>
		private int foldersDaysBefore = -1;
		public int FoldersDaysBefore
		{
			get { return foldersDaysBefore; }
			set	
			{ 
				int oldValue = this.foldersDaysBefore;
				this.foldersDaysBefore = value;
				if(eventHandler != null)
				{
					// Unlike DaysBefore, DaysAfter and NoOfThreads, this setter passes the values
					// as boxed ints, not strings.
					eventHandler(this, new FTJobChangedEventArgs("FoldersDaysBefore", oldValue, this.foldersDaysBefore)); 
				}
			}
		}

		private int noOfThreads;
		public int NoOfThreads
		{
			get { return noOfThreads; }
			set	
			{ 
				int oldValue = this.noOfThreads;
				this.noOfThreads = value;
				if(eventHandler != null)
				{
					eventHandler(this, new FTJobChangedEventArgs("NoOfThreads", oldValue.ToString(), this.noOfThreads.ToString())); 
				}
			}
		}

		/// <summary>
		/// Assigns the backing fields directly, so no event fires during construction; any property
		/// not listed here keeps its field default.
		/// </summary>
		public FTJob(string theName, Location theSrcLocation, Location theDestLocation, string theRdyFileExtension,
			string theMainFileExtension, bool theArchived, bool theOverwriteFile, int theNoOfThreads)
		{
			name = theName;
			srcLocation = theSrcLocation;
			destLocation = theDestLocation;
			rdyFileExtension = theRdyFileExtension;
			mainFileExtension = theMainFileExtension;
			archived = theArchived;
			overwriteFile = theOverwriteFile;
			noOfThreads = theNoOfThreads;
		}

		/// <summary>
		/// Leaves every field at its default, including null locations, so both locations must be
		/// set before Validate is called.
		/// </summary>
		public FTJob()
		{
		}

		public void Validate(JobWizardState jobWizardState)
		{
			// Compares names case-insensitively through ToLower, so "Inbox" and "INBOX" count as
			// the same location; a null location or name throws NullReferenceException here.
			if(srcLocation.Name.ToLower().Equals(destLocation.Name.ToLower()))
			{
				throw new Exception("Please do not enter the same source and destination location.");
			}
			
			//user has entered a new connection for the source location and
			//has entered the same connection for even the destination location
			else if(jobWizardState.CreateSourceConnection &&
				jobWizardState.CreateDestinationConnection && 
				srcLocation.Connection.Name.ToLower().Equals(destLocation.Connection.Name.ToLower()))
			{
				// Reached only when the wizard creates both connections and their names match
				// ignoring case; both locations then need a non-null Connection.
				throw new Exception("The specified connection name is already being used by source connection. \nSpecify a new connection name for the destination connection.");
			}
		}

	}

	/// <summary>
	/// Plain holder of a location's name, directory and connection, with no checks on any of them.
	/// </summary>
	public class Location
	{
		private string name;
		public string Name
		{
			get	{	return name; }
			set	{ 	name = value;	}
		}

		private string directory;
		public string Directory
		{
			get { return directory; }
			set { directory = value; }			
		}
		
		private Connection connection;
		public Connection Connection
		{
			get { return connection;}
			set { connection = value;}
		}

		public Location(string theName, string theDirectory, Connection theConnection)
		{
			name = theName;
			directory = theDirectory;
			connection = theConnection;
		}

		public Location()
		{
		}
		
		/// <summary>
		/// Returns the name alone, so string concatenation or any control that renders a Location
		/// as text shows its name, or nothing when the name is null.
		/// </summary>
		public override string ToString()
		{
			return name;
		}
	}
	
	/// <summary>
	/// Wraps the location used for archiving; it must be given at construction because there is no
	/// parameterless constructor.
	/// </summary>
	public class Archive
	{
		private Location archiveLocation;
		public Location ArchiveLocation
		{
			get	{	return archiveLocation; }
			set	{ 	archiveLocation = value;	}
		}

		public Archive(Location theArchiveLocation)
		{
			archiveLocation = theArchiveLocation;
		}
	}
	
	/// <summary>
	/// Wraps the location used for duplicates and, like Archive, requires it at construction.
	/// </summary>
	public class Duplicates
	{
		private Location duplicatesLocation;
		public Location DuplicatesLocation
		{
			get	{	return duplicatesLocation; }
			set	{ 	duplicatesLocation = value;	}
		}

		public Duplicates(Location theDuplicatesLocation)
		{
			duplicatesLocation = theDuplicatesLocation;
		}
	}
}
