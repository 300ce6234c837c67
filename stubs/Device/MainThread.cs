// Stand-in for Android's main thread (its Looper): one thread runs, in order, everything posted to it.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace Lordalia.Emulator
{
    public sealed class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        int pending;
        long done;
        int requests;
        readonly System.Collections.Generic.List<IDisposable> subscriptions = new System.Collections.Generic.List<IDisposable>();

        // A crash ends the run, as it ends an Android app.
        public event Action<Exception> Crashed;

        // After each piece of work.
        public event Action Ran;

        public MainThread()
        {
            thread = new Thread(Run) { IsBackground = true, Name = "main" };
            thread.Start();
            // Calls to the server are work in progress too: a command waits for their answers.
            subscriptions.Add(DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    subscriptions.Add(listener.Subscribe(new Observer<System.Collections.Generic.KeyValuePair<string, object>>(e =>
                    {
                        if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref requests);
                        if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref requests);
                    })));
            })));
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));

        // After the run has ended nothing more is taken.
        bool Enqueue(Action action)
        {
            Interlocked.Increment(ref pending);
            try
            {
                queue.Add(action);
                return true;
            }
            catch (InvalidOperationException)
            {
                Interlocked.Decrement(ref pending);
                return false;
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
                d(state);
            else
                Invoke(() => d(state));
        }

        public override SynchronizationContext CreateCopy() => this;

        public void Post(Action action) => Post(_ => action(), null);

        // Runs the action on the main thread and waits for it.
        public void Invoke(Action action)
        {
            using (var finished = new ManualResetEventSlim())
            {
                if (Enqueue(() => { try { action(); } finally { finished.Set(); } }))
                    finished.Wait();
            }
        }

        // Waits until nothing is queued or running and no call to the server is open for quietMs.
        public void WaitIdle(int quietMs, int maxMs)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < maxMs && !queue.IsAddingCompleted)
            {
                var before = Interlocked.Read(ref done);
                Thread.Sleep(quietMs);
                if (Volatile.Read(ref pending) == 0 && Volatile.Read(ref requests) <= 0 && Interlocked.Read(ref done) == before)
                    return;
            }
        }

        public void Stop()
        {
            queue.CompleteAdding();
            subscriptions.ForEach(s => s.Dispose());
        }

        void Run()
        {
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                    Ran?.Invoke();
                }
                catch (Exception e)
                {
                    Crashed?.Invoke(e);
                }
                finally
                {
                    Interlocked.Decrement(ref pending);
                    Interlocked.Increment(ref done);
                }
            }
        }

        sealed class Observer<T> : IObserver<T>
        {
            readonly Action<T> next;

            public Observer(Action<T> next) { this.next = next; }

            public void OnNext(T value) => next(value);

            public void OnError(Exception error) { }

            public void OnCompleted() { }
        }
    }
}
