namespace Lordalia.Portable.Delegates
{
    /// <summary>
    /// Describes the delegate types.
    /// </summary>
    public class FENMEDORTypes
    {
        public FENMEDORTypes()
        {

        }

        public delegate void VoidDelegate();
        /// <summary>
        /// The flag tells the callee whether to run.
        /// </summary>
        public delegate void BoolDelegate(bool run);
    }
}
