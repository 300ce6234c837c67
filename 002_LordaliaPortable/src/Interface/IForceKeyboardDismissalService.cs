/*
 * Declares a keyboard dismissal service contract with no members to implement.
 */
namespace Lordalia.Portable.Interface
{
    public interface IForceKeyboardDismissalService
    {
    }
}
