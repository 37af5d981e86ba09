namespace TorroVia.Core.Service
{
	/// <summary>
	/// Handed to a browser and handed back by it; this library calls none of its members.
	/// </summary>
	public class RecommendationService
	{
	}
}
