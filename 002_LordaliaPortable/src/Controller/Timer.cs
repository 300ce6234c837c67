/*
 * Builds a periodic timer on tasks by deriving from CancellationTokenSource. After dueTime
 * milliseconds the callback is queued to the thread pool, and it is queued again every period
 * milliseconds until Dispose cancels the token.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Lordalia.Portable.DB;
using Xamarin.Forms;


namespace Lordalia.Portable.Controller
{
    sealed class Timer : CancellationTokenSource, IDisposable
    {
        public Timer(TimerCallback callback, object state, int dueTime, int period)
        {
            try
            {
                // The first wait observes the token, so if it is cancelled first,
                // OnlyOnRanToCompletion stops the loop from ever starting.
                Task.Delay(dueTime, Token)

                    .ContinueWith(async (t, s) =>
                    {
                        var tuple = (Tuple<TimerCallback, object>)s;

                        while (true)
                        {
                            if (IsCancellationRequested)
                                break;
                            // This call is not awaited, so a slow callback can still be running
                            // when the next tick queues it again.
                            Task.Run(() =>
                            {
                                tuple.Item1(tuple.Item2);
                            });
                            // This wait does not take the token, so a cancellation is seen only at
                            // the next check, up to one period later.
                            await Task.Delay(period);
                        }
                    },
                    Tuple.Create(callback, state), CancellationToken.None,
                    TaskContinuationOptions.OnlyOnRanToCompletion | TaskContinuationOptions.ExecuteSynchronously,
                    TaskScheduler.Default);
            }
            catch (Exception ex)
            {
            }
        }

        public void Dispose()
        {
            Cancel();
        }
    }
}
