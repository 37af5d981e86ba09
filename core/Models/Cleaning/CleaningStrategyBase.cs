using CytaLin.Commons.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models.Cleaning
{
	public abstract class CleaningStrategyBase : ICleaningStrategy
	{
		protected readonly IBrowser _browser;
		protected readonly ICytaLin _log;

		public CleaningDataType CleaningDataType { get; }

		protected CleaningStrategyBase(IBrowser browser, CleaningDataType type, ICytaLin log)
		{
			_browser = browser;
			CleaningDataType = type;
			_log = log;
		}

		/// <summary>
		/// Turns an unexpected exception into a logged false.
		/// </summary>
		public bool CleanUp()
		{
			try
			{
				return DoCleanUp();
			}
			catch (Exception e)
			{
				_log?.Error($"Unexpected error while cleaning {CleaningDataType}", e);
				return false;
			}
		}

		protected abstract bool DoCleanUp();

		/// <summary>
		/// The folders that the paths of a strategy are relative to: each profile's folder.
		/// </summary>
		protected virtual IEnumerable<string> GetBasePaths()
		{
			return _browser.GetProfiles().Select(profile => profile.FullPath);
		}

		/// <summary>
		/// Runs one delete; a failure is logged and gives false, so the other deletes still run.
		/// </summary>
		protected bool TryDelete(string target, Action delete)
		{
			try
			{
				delete();
				return true;
			}
			catch (Exception e)
			{
				_log?.Error($"Error while deleting {target} ({CleaningDataType})", e);
				return false;
			}
		}
	}
}
