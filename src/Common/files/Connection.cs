namespace com.lorvatra.common.files
{
	public enum ConnectionType
	{
		LOCAL,
		NETWORK,
		FTP
	}

	/// <summary>
	/// Base of the settings of a LOCAL, NETWORK or FTP connection.
	/// </summary>
	public class ConnectionInfo
	{
	}

	/// <summary>
	/// A named connection: its type and its settings.
	/// </summary>
	public class Connection
	{
		private string name;
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		private ConnectionType type;
		public ConnectionType Type
		{
			get { return type; }
			set { type = value; }
		}

		private ConnectionInfo connectionInfo;
		public ConnectionInfo ConnectionInfo
		{
			get { return connectionInfo; }
			set { connectionInfo = value; }
		}

		// the host shown in the Connections grid
		public string Host
		{
			get
			{
				if(connectionInfo is ftp.FTPConnectionInfo)
				{
					return ((ftp.FTPConnectionInfo)connectionInfo).host;
				}
				else if(connectionInfo is network.NetworkConnectionInfo)
				{
					return ((network.NetworkConnectionInfo)connectionInfo).host;
				}
				return string.Empty;
			}
		}

		public Connection()
		{
		}

		public override string ToString()
		{
			return name;
		}
	}
}
