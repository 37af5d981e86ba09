namespace TorroVia.Core.Enums
{
	/// <summary>
	/// Identifies a setting; BoolSettingBase logs it whenever the value is set.
	/// </summary>
	public enum SettingType
	{
		AutoFillAddresses,
		AutoFillPaymentInfo,
		DoNotTrack,
		SavedPaymentInfoCheck,
		SavedPasswords,
		SpellingCheck,
	}
}
