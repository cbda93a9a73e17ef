// Stand-in for the phone's main (UI) thread: one thread running the callbacks posted to its SynchronizationContext in order.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Android.Runtime;

namespace Launcher
{
    internal sealed class MainLoop : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue =
            new BlockingCollection<(SendOrPostCallback, object)>();
        private readonly Thread thread;

        public MainLoop()
        {
            thread = new Thread(Run) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        // Posts after the loop ended are dropped, as on a finished process.
        public override void Post(SendOrPostCallback callback, object state)
        {
            try
            {
                queue.Add((callback, state));
            }
            catch (InvalidOperationException)
            {
            }
        }

        public override void Send(SendOrPostCallback callback, object state)
        {
            if (Thread.CurrentThread == thread)
            {
                callback(state);
                return;
            }
            var done = new ManualResetEventSlim();
            Post(s =>
            {
                try
                {
                    callback(s);
                }
                finally
                {
                    done.Set();
                }
            }, state);
            done.Wait();
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        public void Stop()
        {
            queue.CompleteAdding();
            if (Thread.CurrentThread != thread)
            {
                thread.Join(TimeSpan.FromSeconds(10));
            }
        }

        // An exception escaping a callback (an async void handler's) would crash the app; here it is shown and the loop goes on.
        private void Run()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in queue.GetConsumingEnumerable())
            {
                try
                {
                    callback(state);
                }
                catch (Exception ex)
                {
                    ScreenOutput.Print("crash: " + ex);
                }
            }
        }
    }
}
