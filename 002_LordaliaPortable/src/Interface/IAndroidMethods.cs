/*
 * Declares a platform contract with one call that closes the app.
 */
namespace Lordalia.Portable.Interface
{
    public interface IAndroidMethods
    {
        void CloseApp();
    }
}
