/*
 * Holds the settings of one FTP connection as read-only values fixed by the constructor. The
 * password and the client private key passphrase are stored encrypted and are decrypted only when
 * the Password or ClientPrivateKeyPassword property is read. XMLFTJobs builds an instance from
 * attribute text and writes the enum names and encrypted strings back. With no setters, changing a
 * setting means replacing the instance in its Connection.
 */
using com.lorvatra.common.util;

namespace com.lorvatra.common.files.ftp
{
	// in the order of ConnectionForm's drop-downs
	public enum ConnectionMode
	{
		/// <summary>
		/// The XML file holds these enum names, not their numbers: Enum.Parse reads them and
		/// ToString writes them, so renaming a member stops files that use the old name from
		/// loading.
		/// </summary>
		ACTIVE,
		PASSIVE
	}

	public enum AuthenticationMode
	{
		STANDARD,
		SECURE
	}

	public enum ServerCompatibility
	{
		DATA,
		CONTROL,
		NONE
	}

	/// <summary>
	/// Settings of an FTP connection. The password and the private key passphrase are
	/// kept encrypted (EncryptionUtil); Password and ClientPrivateKeyPassword decrypt them.
	/// </summary>
	public class FTPConnectionInfo : ConnectionInfo
	{
		/// <summary>
		/// A public field rather than a property; Connection.Host and XMLFTJobs.Save read it
		/// directly.
		/// </summary>
		public string host;

		private int serverControlPort;
		public int ServerControlPort
		{
			get { return serverControlPort; }
		}

		private string username;
		public string Username
		{
			get { return username; }
		}

		private string encryptedPassword;
		public string EncryptedPassword
		{
			get { return encryptedPassword; }
		}

		public string Password
		{
			// Calls EncryptionUtil.decrypt on each read; nothing is cached.
			get { return EncryptionUtil.decrypt(encryptedPassword); }
		}

		private ConnectionMode connectionMode;
		public ConnectionMode ConnectionMode
		{
			get { return connectionMode; }
		}

		private AuthenticationMode authMode;
		public AuthenticationMode AuthMode
		{
			get { return authMode; }
		}

		private string serverCommonName;
		public string ServerCommonName
		{
			get { return serverCommonName; }
		}

		private bool requireClientCertificate;
		public bool RequireClientCertificate
		{
			get { return requireClientCertificate; }
		}

		private string clientCertificateFile;
		public string ClientCertificateFile
		{
			get { return clientCertificateFile; }
		}

		private string clientPrivateKeyFile;
		public string ClientPrivateKeyFile
		{
			get { return clientPrivateKeyFile; }
		}

		private string encryptedClientPrivateKeyPassword;
		public string EncryptedClientPrivateKeyPassword
		{
			get { return encryptedClientPrivateKeyPassword; }
		}

		public string ClientPrivateKeyPassword
		{
			get { return EncryptionUtil.decrypt(encryptedClientPrivateKeyPassword); }
		}

		private ServerCompatibility serverCompatibility;
		public ServerCompatibility ServerCompatibility
		{
			get { return serverCompatibility; }
		}

		private long commandTimeOut;
		public long CommandTimeOut
		{
			get { return commandTimeOut; }
		}

		private long maxTransferRate;
		public long MaxTransferRate
		{
			get { return maxTransferRate; }
		}

		// every caller passes false for the last flag; nothing reads it
		public FTPConnectionInfo(string theHost, int theServerControlPort, string theUsername, string theEncryptedPassword,
			ConnectionMode theConnectionMode, AuthenticationMode theAuthMode, string theServerCommonName,
			bool theRequireClientCertificate, string theClientCertificateFile, string theClientPrivateKeyFile,
			string theEncryptedClientPrivateKeyPassword, ServerCompatibility theServerCompatibility,
			long theCommandTimeOut, long theMaxTransferRate, bool unused)
		{
			// Every argument is stored as given, with no decryption or validation here, so the two
			// encrypted arguments must already be in EncryptionUtil's encrypted form.
			host = theHost;
			serverControlPort = theServerControlPort;
			username = theUsername;
			encryptedPassword = theEncryptedPassword;
			connectionMode = theConnectionMode;
			authMode = theAuthMode;
			serverCommonName = theServerCommonName;
			requireClientCertificate = theRequireClientCertificate;
			clientCertificateFile = theClientCertificateFile;
			clientPrivateKeyFile = theClientPrivateKeyFile;
			encryptedClientPrivateKeyPassword = theEncryptedClientPrivateKeyPassword;
			serverCompatibility = theServerCompatibility;
			commandTimeOut = theCommandTimeOut;
			maxTransferRate = theMaxTransferRate;
		}
	}
}
