// The watchdog timer this program names Utility.Timer; kept in this program because in the shared
// Utility assembly it would make Timer ambiguous for every window program that imports Utility.
using System;

namespace Utility
{
    /// <summary>
    /// Watchdog timer: after Start, raises Elapsed every Period milliseconds (on a pool thread)
    /// until Stop.
    /// </summary>
    public class Timer : IDisposable
    {
        private readonly System.Threading.Timer timer;
        private readonly object sync = new object();
        private bool running;

        public Timer(int period)
        {
            Period = period;
            timer = new System.Threading.Timer(_ => { if (running) Elapsed?.Invoke(this, EventArgs.Empty); });
        }

        public event EventHandler Elapsed;

        /// <summary>Milliseconds between start and the first Elapsed, and between Elapsed events; read at Start.</summary>
        public int Period { get; set; }

        public void Start()
        {
            lock (sync)
            {
                running = true;
                timer.Change(Period, Period);
            }
        }

        public void Stop()
        {
            lock (sync)
            {
                running = false;
                timer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
            }
        }

        public void Dispose() => timer.Dispose();
    }
}
