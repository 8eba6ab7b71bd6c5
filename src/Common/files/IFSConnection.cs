namespace com.lorvatra.common.files
{
	/// <summary>
	/// A connection to the file system of a LOCAL, NETWORK or FTP connection.
	/// </summary>
	public interface IFSConnection
	{
		void Open();
		void Close();
		IFileSystem GetFileSystem(string directory);
	}

	/// <summary>
	/// A directory of a connection's file system.
	/// </summary>
	public interface IFileSystem
	{
		// the folders under the directory; throws when the directory can't be listed
		string[] GetRootDirectories();
	}
}
