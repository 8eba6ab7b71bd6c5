/*
 * Reaches FTP or FTPS directories through FtpWebRequest. CreateRequest builds every request from
 * the FTPConnectionInfo settings. Open sends a PWD to check the login and holds that response
 * until Close, and FTPFileSystem lists a directory's folders with a LIST request of its own. In
 * SECURE mode each request turns on TLS and installs a server certificate check. When required, it
 * also attaches a client certificate built from a certificate file and a .pvk private key.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Mono.Security.Authenticode;
using com.lorvatra.common.util;
using RentaRelLogger;

namespace com.lorvatra.common.files.ftp
{
	/// <summary>
	/// An FTP or FTPS (explicit TLS) connection, over System.Net.FtpWebRequest.
	/// </summary>
	public class FTPConnection : IFSConnection
	{
		private FTPConnectionInfo info;
		private Logger logger;
		private FtpWebResponse response;

		public FTPConnection(FTPConnectionInfo theInfo, Logger theLogger)
		{
			info = theInfo;
			logger = theLogger;
		}

		// logs in with a harmless command
		public void Open()
		{
			response = (FtpWebResponse)CreateRequest("", WebRequestMethods.Ftp.PrintWorkingDirectory).GetResponse();
			logger.Info("Logged in to " + info.host + ":" + info.ServerControlPort + " as " + info.Username);
		}

		public void Close()
		{
			if(response != null)
			{
				response.Close();
				response = null;
			}
		}

		public IFileSystem GetFileSystem(string directory)
		{
			return new FTPFileSystem(this, directory);
		}

		// throws when the passphrase does not open the .pvk key file
		public void VerifyPrivateKey(string keyFile, string encryptedPassphrase)
		{
			PrivateKey.CreateFromFile(keyFile, EncryptionUtil.decrypt(encryptedPassphrase));
		}

		internal FtpWebRequest CreateRequest(string path, string method)
		{
			FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + info.host + ":" + info.ServerControlPort + "/" + path);
			request.Method = method;
			request.Credentials = new NetworkCredential(info.Username, info.Password);
			request.UsePassive = info.ConnectionMode == ConnectionMode.PASSIVE;
			request.Timeout = (int)info.CommandTimeOut;
			// With KeepAlive false the control connection closes after each request, so every
			// request logs in on its own.
			request.KeepAlive = false;
			if(info.AuthMode == AuthenticationMode.SECURE)
			{
				request.EnableSsl = true;
				// The callback is a static ServicePointManager setting, so it is assigned again on
				// each secure request and applies process-wide.
				ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
				if(info.RequireClientCertificate)
				{
					// the certificate joined to its private key, which the .pvk file holds
					Mono.Security.X509.PKCS12 certificateWithKey = new Mono.Security.X509.PKCS12();
					certificateWithKey.Password = info.ClientPrivateKeyPassword;
					certificateWithKey.AddCertificate(new Mono.Security.X509.X509Certificate(File.ReadAllBytes(info.ClientCertificateFile)));
					// The same password opens the .pvk key and protects the PKCS#12 bytes that
					// X509Certificate2 loads back below.
					certificateWithKey.AddPkcs8ShroudedKeyBag(PrivateKey.CreateFromFile(info.ClientPrivateKeyFile, info.ClientPrivateKeyPassword).RSA);
					request.ClientCertificates.Add(new X509Certificate2(certificateWithKey.GetBytes(), info.ClientPrivateKeyPassword));
				}
			}
			return request;
		}

		private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
		{
			// the configured common name stands for the host name; a certificate that this machine does not trust is refused
			string commonName = new X509Certificate2(certificate).GetNameInfo(X509NameType.SimpleName, false);
			// The mask drops only the name mismatch. A result of just
			// RemoteCertificateNameMismatch becomes None and goes on to the common name check,
			// while any chain error is refused.
			if((errors & ~SslPolicyErrors.RemoteCertificateNameMismatch) != SslPolicyErrors.None)
			{
				logger.Error("Server certificate " + commonName + " refused: " + errors);
				return false;
			}
			if(commonName != info.ServerCommonName)
			{
				logger.Error("Server certificate " + commonName + " refused, expected " + info.ServerCommonName);
				return false;
			}
			return true;
		}
	}

	public class FTPFileSystem : IFileSystem
	{
		private FTPConnection connection;
		private string directory;

		public FTPFileSystem(FTPConnection theConnection, string theDirectory)
		{
			connection = theConnection;
			directory = theDirectory;
		}

		// the folders listed by LIST "directory/": the lines of the long format that start with 'd'
		public string[] GetRootDirectories()
		{
			ArrayList folders = new ArrayList();
			using(WebResponse listing = connection.CreateRequest(directory + "/", WebRequestMethods.Ftp.ListDirectoryDetails).GetResponse())
			using(StreamReader reader = new StreamReader(listing.GetResponseStream()))
			{
				string line;
				while((line = reader.ReadLine()) != null)
				{
					// Splitting into at most nine fields keeps the ninth, the name, whole even
					// when it has spaces. Permissions, links, owner, group, size and three time
					// fields come first. Lines with fewer fields, such as a "total" line, are
					// skipped.
					string[] fields = line.Split(new char[] {' '}, 9, StringSplitOptions.RemoveEmptyEntries);
					if(line.StartsWith("d") && fields.Length == 9)
					{
						folders.Add(fields[8]);
					}
				}
			}
			return (string[])folders.ToArray(typeof(string));
		}
	}
}
