/*
 * Declares a navigation service contract with no members to implement.
 */
namespace Lordalia.Portable.Services.Navigation
{
	public interface INavigationService
	{
	}
}
