/*
 * Builds the file-system connection for a Connection by its Type: FTP gets an FTPConnection over
 * its settings, NETWORK gets a LocalConnection rooted at a UNC share prefix, and any other type
 * gets one with an empty root.
 */
using com.lorvatra.common.files.ftp;
using com.lorvatra.common.files.local;
using com.lorvatra.common.files.network;
using RentaRelLogger;

namespace com.lorvatra.common.files
{
	public class FSConnectionFactory
	{
		private FSConnectionFactory()
		{
		}

		public static IFSConnection getConnection(Connection connection, Logger logger)
		{
			if(connection.Type == ConnectionType.FTP)
			{
				return new FTPConnection((FTPConnectionInfo)connection.ConnectionInfo, logger);
			}
			else if(connection.Type == ConnectionType.NETWORK)
			{
				string host = ((NetworkConnectionInfo)connection.ConnectionInfo).host;
				// For example, host srv gives the root \\srv\ and host \\srv also gives \\srv\;
				// GetFileSystem then appends the directory, e.g. \\srv\share.
				return new LocalConnection(host.StartsWith(@"\\") ? host + @"\" : @"\\" + host + @"\");
			}
			return new LocalConnection(string.Empty);
		}
	}
}
