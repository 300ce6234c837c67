/*
 * Internal delegate type for callbacks that take one untyped state object.
 */
namespace Lordalia.Portable.Controller {
	internal delegate void TimerCallback(object state);
}
