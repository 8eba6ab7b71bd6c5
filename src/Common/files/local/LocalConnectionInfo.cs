namespace com.lorvatra.common.files.local
{
	public class LocalConnectionInfo : ConnectionInfo
	{
		// every caller passes false; nothing reads it
		public LocalConnectionInfo(bool unused)
		{
		}
	}
}
