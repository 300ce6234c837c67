using static Lordalia.Portable.Delegates.FENMEDORTypes;

namespace Lordalia.Portable.Delegates
{
	public interface IWaitableAnimation
	{
		/// <summary>
		/// Handlers must match the BoolDelegate signature from FENMEDORTypes.
		/// </summary>
		event BoolDelegate Running;
	}
}
