namespace TorroVia.Core.Models
{
	public class FileContent
	{
		/// <summary>
		/// Wrapped so that a null FileContent means missing or unreadable.
		/// </summary>
		public string Content { get; set; }
	}
}
