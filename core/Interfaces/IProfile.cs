namespace TorroVia.Core.Interfaces
{
	public interface IProfile
	{
		string Name { get; }
		string FullPath { get; }
		/// <summary>
		/// Unless all profiles are asked, only these answer extension checks.
		/// </summary>
		bool IsDefault { get; }
		ICookieInformationProvider CookieProvider { get; }
	}
}
