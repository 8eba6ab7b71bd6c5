using System.IO;

namespace com.lorvatra.common.files.local
{
	/// <summary>
	/// Directories reached through System.IO: on this machine, or under a network share
	/// path such as \\host\ (Mono resolves it as /host/ when started with MONO_IOMAP=all).
	/// </summary>
	public class LocalConnection : IFSConnection
	{
		private string root;

		public LocalConnection(string theRoot)
		{
			root = theRoot;
		}

		public void Open()
		{
		}

		public void Close()
		{
		}

		public IFileSystem GetFileSystem(string directory)
		{
			return new LocalFileSystem(root + directory);
		}
	}

	public class LocalFileSystem : IFileSystem
	{
		private string directory;

		public LocalFileSystem(string theDirectory)
		{
			directory = theDirectory;
		}

		public string[] GetRootDirectories()
		{
			return Directory.GetDirectories(directory);
		}
	}
}
