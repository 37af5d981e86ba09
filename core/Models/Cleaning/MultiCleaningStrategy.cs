using CytaLin.Commons.Interfaces;
using System.Collections.Generic;
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models.Cleaning
{
	/// <summary>
	/// Runs a list of child strategies, built by the subclass when it is constructed.
	/// </summary>
	public abstract class MultiCleaningStrategy : CleaningStrategyBase
	{
		private readonly List<ICleaningStrategy> _cleaningStrategies = new List<ICleaningStrategy>();

		protected MultiCleaningStrategy(IBrowser browser, CleaningDataType type, ICytaLin log)
			: base(browser, type, log)
		{
			InitCleaningStrategies(_cleaningStrategies);
		}

		protected abstract void InitCleaningStrategies(List<ICleaningStrategy> cleaningStrategies);

		/// <summary>
		/// Runs every child; true only when all of them were.
		/// </summary>
		protected override bool DoCleanUp()
		{
			var success = true;
			foreach (var cleaningStrategy in _cleaningStrategies)
			{
				success &= cleaningStrategy.CleanUp();
			}
			return success;
		}
	}
}
