namespace com.lorvatra.common.files.network
{
	public class NetworkConnectionInfo : ConnectionInfo
	{
		public string host;

		// every caller passes false for the flag; nothing reads it
		public NetworkConnectionInfo(string theHost, bool unused)
		{
			host = theHost;
		}
	}
}
