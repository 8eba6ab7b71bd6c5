/*
 * Drives the console's FTP connection wizard and the FTP location test against a live server,
 * whose host, port, login, directory and certificate name come from the AFT_FTP_* environment
 * variables read before every test. Helpers fill the wizard's fields, and
 * AssertConnectionTestFails pushes Finish, expects the wizard to stay open, answers the follow-up
 * question with No and checks both the message and that nothing was saved. The secure tests write
 * a fresh client key and a self-signed certificate into the fixture's dir folder before filling
 * the form. One test swaps the configured port for a local one-shot server that offers TLS with an
 * untrusted certificate.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using Mono.Security.Authenticode;
using Mono.Security.X509;
using NUnit.Framework;
using com.lorvatra.common.files;
using com.lorvatra.common.files.ftp;
using com.lorvatra.common.util;

namespace com.lorvatra.aft.tests
{
	/// <summary>
	/// FTP connections and locations against the FTP server named by the AFT_FTP_* settings.
	/// </summary>
	[TestFixture]
	public class FtpTest : ConsoleFixture
	{
		/// <summary>
		/// Filled by ReadSettings before each test, so when one test overwrites port, the next test
		/// gets the configured value back.
		/// </summary>
		private string host, port, user, password, directory, commonName;

		[SetUp]
		public void ReadSettings()
		{
			host = Setting("AFT_FTP_HOST");
			port = Setting("AFT_FTP_PORT");
			user = Setting("AFT_FTP_USER");
			password = Setting("AFT_FTP_PASSWORD");
			directory = Setting("AFT_FTP_DIR");
			commonName = Setting("AFT_FTP_CN");
		}

		private static string Setting(string name)
		{
			string value = Environment.GetEnvironmentVariable(name);
			// A missing variable fails the test on a CI machine but only ignores it elsewhere.
			// Both asserts throw, so the return is reached only with a non-null value.
			if(value == null && Environment.GetEnvironmentVariable("CI") != null)
			{
				Assert.Fail(name + " is not set");
			}
			else if(value == null)
			{
				Assert.Ignore(name + " is not set: no FTP server to test with");
			}
			return value;
		}

		private void FtpConnection(Form wizard, string name, string thePassword)
		{
			Type(wizard, "ConnectionNameTxt", name);
			Check(wizard, "FTPRadio", true);
			Type(wizard, "FTPHostTxt", host);
			Type(wizard, "FTPPortTxt", port);
			Type(wizard, "UserNameTxt", user);
			Type(wizard, "PasswordTxt", thePassword);
		}

		/// <summary>
		/// Issuer equals subject and the same key signs its own public key. The certificate is
		/// valid from one day before now to one day after, and its serial is always 1.
		/// </summary>
		private static byte[] SelfSignedCertificate(RSA rsa, string subject)
		{
			X509CertificateBuilder builder = new X509CertificateBuilder(3);
			builder.SerialNumber = new byte[] {1};
			builder.IssuerName = builder.SubjectName = subject;
			builder.NotBefore = DateTime.Now.AddDays(-1);
			builder.NotAfter = DateTime.Now.AddDays(1);
			builder.SubjectPublicKey = rsa;
			return builder.Sign(rsa);
		}

		// a secure connection with a client certificate and a .pvk key saved with the passphrase "right"
		private void SecureFtpConnection(Form wizard, string name, string passphrase)
		{
			// The .pvk file is always saved with "right", whatever passphrase is typed later, so
			// any other passphrase cannot open the key.
			RSA rsa = RSA.Create();
			PrivateKey key = new PrivateKey();
			key.RSA = rsa;
			key.Save(Path.Combine(dir, "client.pvk"), "right");
			File.WriteAllBytes(Path.Combine(dir, "client.crt"), SelfSignedCertificate(rsa, "CN=aft-client"));

			// Logs in with the configured password, not a parameter.
			FtpConnection(wizard, name, password);
			Check(wizard, "SecureRadio", true);
			Type(wizard, "commonNameTxt", commonName);
			Type(wizard, "ClientCertTxt", Path.Combine(dir, "client.crt"));
			Type(wizard, "KeyFileTxt", Path.Combine(dir, "client.pvk"));
			Type(wizard, "PassphraseTxt", passphrase);
		}

		// Finish tests the connection: a failure asks "Do you wish to continue?", answered No
		private void AssertConnectionTestFails(DialogAnswer fill, string reason)
		{
			// Press("No") answers the continue question that a failed connection test raises. The
			// wizard must still be open (DialogResult.None), and Cancel then closes it. The final
			// check looks up "ftp1", so fill must use that name.
			Click(Menu("New Connection"), delegate(Form wizard)
			{
				fill(wizard);
				Push(wizard, "FinishBtn");
				Assert.AreEqual(DialogResult.None, wizard.DialogResult, "wizard closed");
				Push(wizard, "CancelBtn");
			}, Press("No"));
			// The reason is expected between the "Error : " prefix and the continue question.
			StringAssert.StartsWith("Error : ", LastMessage());
			StringAssert.Contains(reason, LastMessage());
			StringAssert.EndsWith("\nDo you wish to continue?", LastMessage());
			Assert.IsNull(Reload().GetConnection("ftp1"));
		}

		[Test]
		public void StandardConnectionLogsInOnFinish()
		{
			Start();
			Click(Menu("New Connection"), delegate(Form wizard)
			{
				FtpConnection(wizard, "ftp1", password);
				Push(wizard, "FinishBtn");
			});
			Assert.AreEqual(ConnectionType.FTP, Reload().GetConnection("ftp1").Type);
		}

		[Test]
		public void SecureConnectionWithClientCertificateLogsInOverTls()
		{
			Start();
			Click(Menu("New Connection"), delegate(Form wizard)
			{
				SecureFtpConnection(wizard, "ftp1", "right");
				Push(wizard, "FinishBtn");
			});
			FTPConnectionInfo info = (FTPConnectionInfo)Reload().GetConnection("ftp1").ConnectionInfo;
			Assert.AreEqual(AuthenticationMode.SECURE, info.AuthMode);
			// The passphrase is kept as typed, next to the secure mode.
			Assert.AreEqual("right", info.ClientPrivateKeyPassword);
		}

		[Test]
		public void WrongPasswordIsReported()
		{
			Start();
			AssertConnectionTestFails(delegate(Form wizard)
			{
				// 530 is the FTP reply code for a refused login.
				FtpConnection(wizard, "ftp1", "wrong");
			}, "530");
		}

		[Test]
		public void WrongPassphraseIsReported()
		{
			Start();
			AssertConnectionTestFails(delegate(Form wizard)
			{
				// Typing "wrong" for a key saved with "right" makes the key file unreadable,
				// reported as "Invalid blob.".
				SecureFtpConnection(wizard, "ftp1", "wrong");
			}, "Invalid blob.");
		}

		// an FTP server on the FTP host that answers AUTH TLS with a new self-signed certificate of the
		// configured name, which this machine does not trust; returns its port
		private int UntrustedServer()
		{
			// The certificate and its key go into a PKCS#12 blob under the password "key". Loading
			// it back as an X509Certificate2 gives SslStream a certificate that carries its
			// private key.
			RSA rsa = RSA.Create();
			PKCS12 certificateWithKey = new PKCS12();
			certificateWithKey.Password = "key";
			certificateWithKey.AddCertificate(new X509Certificate(SelfSignedCertificate(rsa, "CN=" + commonName)));
			certificateWithKey.AddPkcs8ShroudedKeyBag(rsa);
			System.Security.Cryptography.X509Certificates.X509Certificate2 certificate =
				new System.Security.Cryptography.X509Certificates.X509Certificate2(certificateWithKey.GetBytes(), "key");
			// Port 0 lets the system pick a free port. IPAddress.Parse throws unless the
			// configured host is an IP literal.
			TcpListener listener = new TcpListener(IPAddress.Parse(host), 0);
			listener.Start();
			Thread server = new Thread(delegate()
			{
				// Serves exactly one client: it sends the 220 greeting, reads one command line,
				// replies 234 and starts the TLS handshake. A failed handshake is swallowed,
				// because the client is expected to reject the certificate.
				using(TcpClient client = listener.AcceptTcpClient())
				{
					StreamReader reader = new StreamReader(client.GetStream());
					StreamWriter writer = new StreamWriter(client.GetStream());
					writer.Write("220 ready\r\n");
					writer.Flush();
					reader.ReadLine();
					writer.Write("234 AUTH TLS OK\r\n");
					writer.Flush();
					try
					{
						new SslStream(client.GetStream()).AuthenticateAsServer(certificate);
					}
					catch(Exception)
					{
					}
				}
				listener.Stop();
			});
			// As a background thread, a listener that is never reached does not keep the test
			// process alive.
			server.IsBackground = true;
			server.Start();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		[Test]
		public void SecureConnectionToAnUntrustedServerIsRefused()
		{
			// The port is replaced before the wizard is filled, so the wizard types the local
			// server's port.
			port = UntrustedServer().ToString();
			Start();
			AssertConnectionTestFails(delegate(Form wizard)
			{
				FtpConnection(wizard, "ftp1", password);
				Check(wizard, "SecureRadio", true);
				Type(wizard, "commonNameTxt", commonName);
				// With no client certificate, only the server's certificate can make the test
				// fail.
				Check(wizard, "chkRequireClientCertificate", false);
			}, "Authentication failed");
		}

		/// <summary>
		/// An empty subfolder lists the configured directory and must succeed. "missing" must fail
		/// with 550, the FTP code for an unavailable file, and leave no location saved.
		/// </summary>
		[TestCase("", null)]
		[TestCase("missing", "550")]
		public void LocationTestListsTheFtpDirectory(string subFolder, string failure)
		{
			Connection connection = new Connection();
			connection.Name = "ftp1";
			connection.Type = ConnectionType.FTP;
			// The connection is written straight into the configuration before Start, with the
			// password encrypted, passive mode and standard authentication.
			connection.ConnectionInfo = new FTPConnectionInfo(host, Convert.ToInt32(port),
				user, EncryptionUtil.encrypt(password), ConnectionMode.PASSIVE,
				AuthenticationMode.STANDARD, null, false, null, null, null, ServerCompatibility.NONE, 60000, 1024, false);
			Reload().AddConnection(connection);
			Start();
			// For example, directory "/pub" with subFolder "missing" gives "/pub/missing", and ""
			// gives "/pub".
			string folder = directory + (subFolder == "" ? "" : "/" + subFolder);
			DialogAnswer fill = delegate(Form wizard)
			{
				NewLocation(wizard, "loc1", folder, "ftp1");
				Check(wizard, "TestLocationChk", true);
				Push(wizard, "FinishBtn");
				// A failed test leaves the wizard open and needs Cancel; a passed test has closed
				// it already.
				if(wizard.DialogResult == DialogResult.None)
				{
					Push(wizard, "CancelBtn");
				}
			};
			// The failing case needs a second answer, OK, for the error message box.
			Click(Menu("New Location"), failure == null ? new DialogAnswer[] {fill} : new DialogAnswer[] {fill, Press("OK")});
			if(failure == null)
			{
				Assert.AreEqual(folder, Reload().GetLocation("loc1").Directory);
			}
			else
			{
				StringAssert.StartsWith("Location test failed.", LastMessage());
				StringAssert.Contains(failure, LastMessage());
				Assert.IsNull(Reload().GetLocation("loc1"));
			}
		}

		[Test]
		public void EditedConnectionKeepsItsPassword()
		{
			Start();
			Click(Menu("New Connection"), delegate(Form wizard)
			{
				FtpConnection(wizard, "ftp1", password);
				Push(wizard, "FinishBtn");
			});
			// Disposing and starting again makes the edit wizard load the connection from the
			// saved configuration.
			console.Dispose();
			Start();
			Click(GridMenu("ConnectionsGrid", "ftp1", "Edit Connection"), delegate(Form wizard)
			{
				Type(wizard, "commandTimeOutTxt", "30000");
				Push(wizard, "FinishBtn");
			});
			FTPConnectionInfo info = (FTPConnectionInfo)Reload().GetConnection("ftp1").ConnectionInfo;
			Assert.AreEqual(30000, info.CommandTimeOut);
			// The password field is not retyped, yet the saved password must still equal the
			// configured one.
			Assert.AreEqual(password, info.Password);
		}
	}
}
