// Stands in for the phone's main (UI) thread and its message loop: not a real platform.
// One thread runs posted work and timers in order; a SynchronizationContext posts into it, so the
// app's awaits come back to it as on a phone. Exceptions from the app's handlers are printed and
// the loop goes on.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace PellaVik.Device
{
    public sealed class MainLoop : IDisposable
    {
        readonly object gate = new object();
        readonly Queue<Action> queue = new Queue<Action>();
        readonly List<(long Due, long Seq, Action Action)> timers = new List<(long, long, Action)>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        readonly Action<string> report;
        readonly Thread thread;
        long timerSeq;
        long lastActivity;
        bool running;
        bool stopped;
        int pendingAsyncVoid;

        /// <summary>Runs after each piece of work, on the loop (the device updates its screen there).</summary>
        public Action AfterWork;

        public MainLoop(Action<string> report)
        {
            this.report = report;
            thread = new Thread(Run) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsLoopThread => Thread.CurrentThread == thread;

        long Now => clock.ElapsedMilliseconds;

        public void Post(Action action)
        {
            lock (gate)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        public void PostAfter(TimeSpan delay, Action action)
        {
            lock (gate)
            {
                timers.Add((Now + (long)Math.Max(0, delay.TotalMilliseconds), timerSeq++, action));
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Runs the function on the loop and waits for its result (exceptions pass through).</summary>
        public T Invoke<T>(Func<T> func)
        {
            if (IsLoopThread)
                return func();
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        public void Invoke(Action action) => Invoke(() => { action(); return 0; });

        /// <summary>
        /// Waits until the loop has been idle a moment: nothing posted, no timer due soon and no
        /// async void handler of the app still running. A handler that stays pending while nothing
        /// at all happens counts as idle after a longer quiet; after <paramref name="max"/> it gives up.
        /// </summary>
        public bool WaitIdle(TimeSpan max)
        {
            const long quiet = 40, soon = 100, stalled = 2000;
            long start = Now, idleSince = -1;
            while (Now - start < max.TotalMilliseconds)
            {
                bool idle;
                lock (gate)
                {
                    long now = Now;
                    bool timerSoon = timers.Exists(t => t.Due - now <= soon);
                    idle = queue.Count == 0 && !running && !timerSoon
                        && (pendingAsyncVoid == 0 || now - lastActivity >= stalled);
                }
                if (idle)
                {
                    if (idleSince < 0) idleSince = Now;
                    if (Now - idleSince >= quiet) return true;
                }
                else
                    idleSince = -1;
                Thread.Sleep(5);
            }
            return false;
        }

        void Run()
        {
            SynchronizationContext.SetSynchronizationContext(new LoopContext(this));
            while (true)
            {
                Action next = null;
                lock (gate)
                {
                    while (next == null)
                    {
                        if (stopped) return;
                        if (queue.Count > 0)
                        {
                            next = queue.Dequeue();
                            break;
                        }
                        long now = Now;
                        int due = -1;
                        for (int i = 0; i < timers.Count; i++)
                            if (timers[i].Due <= now && (due < 0 || timers[i].Seq < timers[due].Seq))
                                due = i;
                        if (due >= 0)
                        {
                            next = timers[due].Action;
                            timers.RemoveAt(due);
                            break;
                        }
                        long wait = -1;
                        foreach (var t in timers)
                            wait = wait < 0 ? t.Due - now : Math.Min(wait, t.Due - now);
                        Monitor.Wait(gate, wait < 0 ? Timeout.Infinite : (int)Math.Max(1, wait));
                    }
                    running = true;
                }
                try
                {
                    next();
                    AfterWork?.Invoke();
                }
                catch (Exception e)
                {
                    report("EXCEPTION: " + Describe(e));
                }
                finally
                {
                    lock (gate)
                    {
                        running = false;
                        lastActivity = Now;
                    }
                }
            }
        }

        internal static string Describe(Exception e)
        {
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            var frame = new StackTrace(e, false).GetFrames();
            string where = "";
            foreach (var f in frame ?? Array.Empty<StackFrame>())
            {
                var m = f.GetMethod();
                if (m?.DeclaringType != null && !m.DeclaringType.FullName.StartsWith("System.") && !m.DeclaringType.FullName.StartsWith("Xamarin.Forms"))
                {
                    where = " (at " + m.DeclaringType.FullName + "." + m.Name + ")";
                    break;
                }
            }
            return e.GetType().Name + ": " + e.Message + where;
        }

        public void Dispose()
        {
            lock (gate)
            {
                stopped = true;
                Monitor.PulseAll(gate);
            }
            if (!IsLoopThread)
                thread.Join(2000);
        }

        sealed class LoopContext : SynchronizationContext
        {
            readonly MainLoop loop;
            public LoopContext(MainLoop loop) { this.loop = loop; }
            public override void Post(SendOrPostCallback d, object state) => loop.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => loop.Invoke(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
            // async void methods of the app report here when they start and end.
            public override void OperationStarted() => Interlocked.Increment(ref loop.pendingAsyncVoid);
            public override void OperationCompleted() => Interlocked.Decrement(ref loop.pendingAsyncVoid);
        }
    }
}
