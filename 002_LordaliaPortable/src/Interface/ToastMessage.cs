/*
 * Declares a platform contract for showing a message as a long alert.
 */
namespace Lordalia.Portable.Interface
{
    public interface ToastMessage
    {
        void LongAlert(string message);
    }
}
