/*
 * Public delegate for handlers that take a SoftKeyboardEventArgs and return nothing.
 */
namespace Lordalia.Portable
{
    #region Delegates 

    public delegate void SoftKeyboardEventHandler(SoftKeyboardEventArgs e);

    #endregion 
}
