using CytaLin.Commons.Interfaces;
using System;
using System.Diagnostics;
using System.Linq;

namespace TorroVia.Core.ProcessManager
{
	public static class ProcessChecker
	{
		private const int _exitWaitMilliseconds = 3000;

		public static bool IsActive(string processName)
		{
			return Process.GetProcessesByName(processName).Any();
		}

		/// <summary>
		/// Asks each process of that name to close, and kills it if it has not exited after a short
		/// wait.
		/// </summary>
		public static void ExitAndKillProcess(string processName, ICytaLin log)
		{
			foreach (var process in Process.GetProcessesByName(processName))
			{
				try
				{
					process.CloseMainWindow();
					if (!process.WaitForExit(_exitWaitMilliseconds))
					{
						log?.Info($"{processName} ({process.Id}) did not exit, killing it");
						process.Kill();
						process.WaitForExit(_exitWaitMilliseconds);
					}
				}
				catch (Exception e)
				{
					log?.Error($"Error while closing {processName}", e);
				}
			}
		}
	}
}
