/*
 * Plain pair of names describing one language choice.
 */
namespace Lordalia.Portable.Models
{
	public class Language
	{
		public string DisplayName { get; set; }
		public string ShortName { get; set; }
	}
}
