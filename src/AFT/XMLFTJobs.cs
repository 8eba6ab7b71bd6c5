/*
 * Loads connections, locations, jobs and global settings from an XML file into memory, serves them
 * by name, and rewrites the whole file after each change. In the file, objects refer to one
 * another by name: a location names its connection, a job names its source and destination
 * locations, and the archive and duplicates settings each name a location. The constructor
 * therefore resolves them in that order. Every Add, Save and Delete method first updates memory
 * and then calls Save, which builds a fresh document and overwrites the file.
 */
using System;
using System.Collections;
using System.Xml;
using com.lorvatra.common.files;
using com.lorvatra.common.files.ftp;
using com.lorvatra.common.files.local;
using com.lorvatra.common.files.network;

namespace com.lorvatra.aft
{
	/// <summary>
	/// FTJobs kept in a JobsConfig.xml file: every change is written to the file at once.
	/// </summary>
	public class XMLFTJobs : FTJobs
	{
		/// <summary>
		/// Path of the XML file; read once by the constructor and overwritten in full by every
		/// Save.
		/// </summary>
		private string configFile;
		private ArrayList jobs = new ArrayList();
		private ArrayList locations = new ArrayList();
		private ArrayList connections = new ArrayList();
		private Archive archive;
		private Duplicates duplicates;
		private int timerDelay;
		private long timeOut;
		private int noOfAttempts;

		/// <summary>
		/// A missing element or converted attribute fails here. Convert.ToInt32 or
		/// Convert.ToBoolean on the empty string that GetAttribute returns throws FormatException,
		/// and an absent Archive, Duplicates or setting element gives a NullReferenceException.
		/// </summary>
		public XMLFTJobs(string theConfigFile)
		{
			configFile = theConfigFile;
			XmlDocument document = new XmlDocument();
			document.Load(configFile);
			XmlElement root = document.DocumentElement;

			// Connections are read first because each location resolves its connection by name
			// through GetConnection, and locations come before jobs, archive and duplicates for
			// the same reason.
			foreach(XmlElement element in root.SelectNodes("Connections/Connection"))
			{
				connections.Add(ReadConnection(element));
			}
			foreach(XmlElement element in root.SelectNodes("Locations/Location"))
			{
				locations.Add(new Location(element.GetAttribute("Name"), element.GetAttribute("Directory"),
					GetConnection(element.GetAttribute("Connection"))));
			}
			foreach(XmlElement element in root.SelectNodes("Jobs/Job"))
			{
				jobs.Add(ReadJob(element));
			}
			archive = new Archive(GetLocation(((XmlElement)root.SelectSingleNode("Archive")).GetAttribute("Location")));
			duplicates = new Duplicates(GetLocation(((XmlElement)root.SelectSingleNode("Duplicates")).GetAttribute("Location")));
			timerDelay = Convert.ToInt32(root.SelectSingleNode("TimerDelay").InnerText);
			timeOut = Convert.ToInt64(root.SelectSingleNode("TimeOut").InnerText);
			noOfAttempts = Convert.ToInt32(root.SelectSingleNode("NoOfAttempts").InnerText);
		}

		private Connection ReadConnection(XmlElement element)
		{
			Connection connection = new Connection();
			connection.Name = element.GetAttribute("Name");
			// Type must exactly match an enum name such as FTP or NETWORK, or Enum.Parse throws
			// ArgumentException. Only FTP reads port, credentials and certificate attributes;
			// NETWORK reads just Host, and any other type reads nothing more.
			connection.Type = (ConnectionType)Enum.Parse(typeof(ConnectionType), element.GetAttribute("Type"));
			if(connection.Type == ConnectionType.FTP)
			{
				connection.ConnectionInfo = new FTPConnectionInfo(element.GetAttribute("Host"),
					Convert.ToInt32(element.GetAttribute("ServerControlPort")), element.GetAttribute("Username"),
					element.GetAttribute("Password"),
					(ConnectionMode)Enum.Parse(typeof(ConnectionMode), element.GetAttribute("ConnectionMode")),
					(AuthenticationMode)Enum.Parse(typeof(AuthenticationMode), element.GetAttribute("AuthMode")),
					element.GetAttribute("ServerCommonName"),
					Convert.ToBoolean(element.GetAttribute("RequireClientCertificate")),
					element.GetAttribute("ClientCertificateFile"), element.GetAttribute("ClientPrivateKeyFile"),
					element.GetAttribute("ClientPrivateKeyPassword"),
					(ServerCompatibility)Enum.Parse(typeof(ServerCompatibility), element.GetAttribute("ServerCompatibility")),
					Convert.ToInt64(element.GetAttribute("CommandTimeOut")),
					Convert.ToInt64(element.GetAttribute("MaxTransferRate")), false);
			}
			else if(connection.Type == ConnectionType.NETWORK)
			{
				connection.ConnectionInfo = new NetworkConnectionInfo(element.GetAttribute("Host"), false);
			}
			else
			{
				connection.ConnectionInfo = new LocalConnectionInfo(false);
			}
			return connection;
		}

		/// <summary>
		/// Every attribute except ReferenceDate and Mask is needed in practice: the boolean and
		/// integer ones throw FormatException when absent, and absent string ones become empty
		/// strings.
		/// </summary>
		private FTJob ReadJob(XmlElement element)
		{
			FTJob job = new FTJob(element.GetAttribute("Name"), GetLocation(element.GetAttribute("SrcLocation")),
				GetLocation(element.GetAttribute("DestLocation")), element.GetAttribute("RdyFileExtension"),
				element.GetAttribute("MainFileExtension"), Convert.ToBoolean(element.GetAttribute("Archived")),
				Convert.ToBoolean(element.GetAttribute("OverwriteFile")), Convert.ToInt32(element.GetAttribute("NoOfThreads")));
			job.Active = Convert.ToBoolean(element.GetAttribute("Active"));
			job.SrcFolderType = element.GetAttribute("SrcFolderType");
			// absent attributes stand for null values
			job.ReferenceDate = element.HasAttribute("ReferenceDate") ? element.GetAttribute("ReferenceDate") : null;
			job.Mask = element.HasAttribute("Mask") ? element.GetAttribute("Mask") : null;
			job.DaysBefore = Convert.ToInt32(element.GetAttribute("DaysBefore"));
			job.DaysAfter = Convert.ToInt32(element.GetAttribute("DaysAfter"));
			job.FileTransferOrder = element.GetAttribute("FileTransferOrder");
			job.FolderTransferOrder = element.GetAttribute("FolderTransferOrder");
			job.DeleteFolder = element.GetAttribute("DeleteFolder");
			job.FoldersDaysBefore = Convert.ToInt32(element.GetAttribute("FoldersDaysBefore"));
			return job;
		}

		/// <summary>
		/// Builds a new document from memory instead of editing the loaded one, so anything in the
		/// file that this class does not read is lost on the first change.
		/// </summary>
		private void Save()
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("JobsConfig");
			document.AppendChild(root);
			AddElement(root, "TimerDelay").InnerText = timerDelay.ToString();
			AddElement(root, "TimeOut").InnerText = timeOut.ToString();
			AddElement(root, "NoOfAttempts").InnerText = noOfAttempts.ToString();

			XmlElement parent = AddElement(root, "Connections");
			foreach(Connection connection in connections)
			{
				XmlElement element = AddElement(parent, "Connection");
				element.SetAttribute("Name", connection.Name);
				element.SetAttribute("Type", connection.Type.ToString());
				// Branches on the runtime type of ConnectionInfo, not on Type as ReadConnection
				// does; a LOCAL connection writes only Name and Type, which is all ReadConnection
				// needs to rebuild it.
				if(connection.ConnectionInfo is FTPConnectionInfo)
				{
					FTPConnectionInfo info = (FTPConnectionInfo)connection.ConnectionInfo;
					// Enums and booleans are written with ToString, e.g. PASSIVE and True, which
					// Enum.Parse and Convert.ToBoolean read back; the stored encrypted strings are
					// written, not the decrypting properties.
					SetAttributes(element, "Host", info.host, "ServerControlPort", info.ServerControlPort,
						"Username", info.Username, "Password", info.EncryptedPassword, "ConnectionMode", info.ConnectionMode,
						"AuthMode", info.AuthMode, "ServerCommonName", info.ServerCommonName,
						"RequireClientCertificate", info.RequireClientCertificate,
						"ClientCertificateFile", info.ClientCertificateFile, "ClientPrivateKeyFile", info.ClientPrivateKeyFile,
						"ClientPrivateKeyPassword", info.EncryptedClientPrivateKeyPassword,
						"ServerCompatibility", info.ServerCompatibility, "CommandTimeOut", info.CommandTimeOut,
						"MaxTransferRate", info.MaxTransferRate);
				}
				else if(connection.ConnectionInfo is NetworkConnectionInfo)
				{
					element.SetAttribute("Host", ((NetworkConnectionInfo)connection.ConnectionInfo).host);
				}
			}

			parent = AddElement(root, "Locations");
			foreach(Location location in locations)
			{
				SetAttributes(AddElement(parent, "Location"), "Name", location.Name, "Directory", location.Directory,
					"Connection", location.Connection.Name);
			}

			parent = AddElement(root, "Jobs");
			foreach(FTJob job in jobs)
			{
				// SetAttributes leaves out null string properties; on reload ReferenceDate and
				// Mask come back null, while the other string properties come back as empty
				// strings.
				SetAttributes(AddElement(parent, "Job"), "Name", job.Name, "SrcLocation", job.SrcLocation.Name,
					"DestLocation", job.DestLocation.Name, "RdyFileExtension", job.RdyFileExtension,
					"MainFileExtension", job.MainFileExtension, "Archived", job.Archived, "Active", job.Active,
					"OverwriteFile", job.OverwriteFile, "SrcFolderType", job.SrcFolderType,
					"ReferenceDate", job.ReferenceDate, "Mask", job.Mask, "DaysBefore", job.DaysBefore,
					"DaysAfter", job.DaysAfter, "FileTransferOrder", job.FileTransferOrder,
					"FolderTransferOrder", job.FolderTransferOrder, "DeleteFolder", job.DeleteFolder,
					"FoldersDaysBefore", job.FoldersDaysBefore, "NoOfThreads", job.NoOfThreads);
			}

			AddElement(root, "Archive").SetAttribute("Location", archive.ArchiveLocation.Name);
			AddElement(root, "Duplicates").SetAttribute("Location", duplicates.DuplicatesLocation.Name);
			document.Save(configFile);
		}

		private static XmlElement AddElement(XmlElement parent, string name)
		{
			return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
		}

		// name, value pairs; a null value leaves its attribute out
		private static void SetAttributes(XmlElement element, params object[] namesAndValues)
		{
			// Walks the array two entries at a time: entry i is the attribute name and entry i + 1
			// its value, written with ToString, so the value 5 becomes "5".
			for(int i = 0; i < namesAndValues.Length; i += 2)
			{
				if(namesAndValues[i + 1] != null)
				{
					element.SetAttribute((string)namesAndValues[i], namesAndValues[i + 1].ToString());
				}
			}
		}

		/// <summary>
		/// Linear search by ToString, returning the first match or null; for Connection, ToString
		/// is its Name, so GetConnection matches on names.
		/// </summary>
		private static object Find(ArrayList list, string name)
		{
			foreach(object item in list)
			{
				if(item.ToString() == name)
				{
					return item;
				}
			}
			return null;
		}

		private static void Replace(ArrayList list, object oldItem, object newItem)
		{
			// Replaces in place to keep the item's position and so the file order; if oldItem is
			// not in the list, IndexOf gives -1 and the indexer throws
			// ArgumentOutOfRangeException.
			list[list.IndexOf(oldItem)] = newItem;
		}

		public IList GetJobs()
		{
			// Returns a shallow copy: adding to it or removing from it leaves this store alone,
			// but its items are the stored objects themselves.
			return new ArrayList(jobs);
		}

		public IList GetLocations()
		{
			return new ArrayList(locations);
		}

		public IList GetConnections()
		{
			return new ArrayList(connections);
		}

		public FTJob GetJob(string jobName)
		{
			foreach(FTJob job in jobs)
			{
				if(job.Name == jobName)
				{
					return job;
				}
			}
			return null;
		}

		public Location GetLocation(string locationName)
		{
			return (Location)Find(locations, locationName);
		}

		public Connection GetConnection(string connectionName)
		{
			return (Connection)Find(connections, connectionName);
		}

		public Archive GetArchive()
		{
			return archive;
		}

		public Duplicates GetDuplicates()
		{
			return duplicates;
		}

		public int GetTimerDelay()
		{
			return timerDelay;
		}

		public long GetTimeOut()
		{
			return timeOut;
		}

		public int GetNoOfAttempts()
		{
			return noOfAttempts;
		}

		/// <summary>
		/// No name check is made, so a second job with an existing name is stored and written, but
		/// GetJob and SaveJob reach only the first one.
		/// </summary>
		public void AddJob(FTJob job)
		{
			jobs.Add(job);
			Save();
		}

		public void AddLocation(Location location)
		{
			locations.Add(location);
			Save();
		}

		public void AddConnection(Connection connection)
		{
			connections.Add(connection);
			Save();
		}

		/// <summary>
		/// The stored job is found by name, so a job cannot be renamed through this call: a new
		/// name matches nothing and Replace throws. Otherwise the given object takes the stored
		/// one's position.
		/// </summary>
		public void SaveJob(FTJob job)
		{
			Replace(jobs, GetJob(job.Name), job);
			Save();
		}

		public void SaveLocation(Location location)
		{
			Replace(locations, GetLocation(location.Name), location);
			Save();
		}

		public void SaveConnection(Connection connection)
		{
			Replace(connections, GetConnection(connection.Name), connection);
			Save();
		}

		public void SaveArchive(Archive theArchive)
		{
			archive = theArchive;
			Save();
		}

		public void SaveDuplicates(Duplicates theDuplicates)
		{
			duplicates = theDuplicates;
			Save();
		}

		public void SaveTimerDelay(int theTimerDelay)
		{
			timerDelay = theTimerDelay;
			Save();
		}

		public void SaveTimeOut(long theTimeOut)
		{
			timeOut = theTimeOut;
			Save();
		}

		public void SaveNoOfAttempts(int theNoOfAttempts)
		{
			noOfAttempts = theNoOfAttempts;
			Save();
		}

		public void DeleteJob(FTJob job)
		{
			// Remove compares with Equals and does nothing when the item is absent; the file is
			// rewritten either way.
			jobs.Remove(job);
			Save();
		}

		public void DeleteLocation(Location location)
		{
			locations.Remove(location);
			Save();
		}

		public void DeleteConnection(Connection connection)
		{
			connections.Remove(connection);
			Save();
		}

		/// <summary>
		/// Returns true only when no job uses the location, by name, as source or destination;
		/// archive and duplicates use is checked separately by CheckArchiveDuplicateLoc.
		/// </summary>
		public bool CheckLocationRedundancy(Location location)
		{
			foreach(FTJob job in jobs)
			{
				if(job.SrcLocation.Name == location.Name || job.DestLocation.Name == location.Name)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns true only when no location refers to the connection by name.
		/// </summary>
		public bool CheckConnectionRedundancy(Connection connection)
		{
			foreach(Location location in locations)
			{
				if(location.Connection.Name == connection.Name)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Archive is tested first, so a location used by both gives "Archive"; "None" means
		/// neither refers to it by name.
		/// </summary>
		public string CheckArchiveDuplicateLoc(Location location)
		{
			if(archive.ArchiveLocation.Name == location.Name)
			{
				return "Archive";
			}
			else if(duplicates.DuplicatesLocation.Name == location.Name)
			{
				return "Duplicates";
			}
			return "None";
		}
	}
}
