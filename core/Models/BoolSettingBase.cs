using CytaLin.Commons.Interfaces;
using System.Linq;
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models
{
	/// <summary>
	/// A bool preference kept under one key in every profile's setting file.
	/// </summary>
	public abstract class BoolSettingBase : ISetting
	{
		private readonly IBrowser _browser;
		private readonly ICytaLin _log;
		private readonly string _key;
		private readonly bool _defaultValue;

		public ISetting ParentSetting { get; }
		public SettingType SettingType { get; }

		protected BoolSettingBase(IBrowser browser, ISetting parentSetting, ICytaLin log, SettingType type, string key, bool defaultValue)
		{
			_browser = browser;
			ParentSetting = parentSetting;
			_log = log;
			SettingType = type;
			_key = key;
			_defaultValue = defaultValue;
		}

		/// <summary>
		/// True when any profile holds the key as true; a profile without the key, or no profile
		/// at all, counts as the default.
		/// </summary>
		public bool GetValue()
		{
			return _browser.GetAllProfileSettingFiles()
				.Select(file => file.ReadBoolSetting(_key, _defaultValue))
				.DefaultIfEmpty(_defaultValue)
				.Contains(true);
		}

		public void SetValue(bool value)
		{
			foreach (var file in _browser.GetAllProfileSettingFiles())
			{
				file.WriteBoolSetting(_key, value);
			}
			_log?.Info($"{SettingType} set to {value}");
		}
	}
}
