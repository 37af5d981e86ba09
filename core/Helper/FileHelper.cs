using CytaLin.Commons.Interfaces;
using System;
using System.IO;
using TorroVia.Core.Models;

namespace TorroVia.Core.Helper
{
	public static class FileHelper
	{
		/// <summary>
		/// The file's text, or null when it is missing or cannot be read.
		/// </summary>
		public static FileContent LoadFileContent(string path, ICytaLin log)
		{
			if (!File.Exists(path))
				return null;
			try
			{
				return new FileContent { Content = File.ReadAllText(path) };
			}
			catch (Exception e)
			{
				log?.Debug($"Could not read {path}", e);
				return null;
			}
		}
	}
}
