// Stand-in for ZetaLongPaths, which is not served here: hands on to System.IO.
using System.IO;

namespace ZetaLongPaths
{
	public static class ZlpIOHelper
	{
		public static bool DirectoryExists(string path) => Directory.Exists(path);
		public static bool FileExists(string path) => File.Exists(path);
	}
}
