// Stand-in for interop.UnmanagedLib.ExecutableComServer, the out-of-process COM server host the
// sync component (112 SyncNewRRSExe) runs under. There is no COM class registration on this
// platform: clients create the [ProgId] classes through examples/HostCom instead. What stays is
// the server's lifetime rule: Run keeps the process's message loop going while objects hold
// locks, and ends it when the last lock is released (Lock/Unlock count the live objects). Running
// is set once Run serves, the point where COM's activation, which waits for the server to register
// its classes, creates the client's object.
using System;
using System.Threading;
using System.Windows.Forms;

namespace interop.UnmanagedLib
{
    public sealed class ExecutableComServer
    {
        private static readonly Lazy<ExecutableComServer> instance = new Lazy<ExecutableComServer>(() => new ExecutableComServer());
        private int locks;
        private ApplicationContext context;
        private readonly ManualResetEvent running = new ManualResetEvent(false);

        public static ExecutableComServer Instance => instance.Value;

        public int LockCount => Volatile.Read(ref locks);

        public WaitHandle Running => running;

        public int Lock()
        {
            return Interlocked.Increment(ref locks);
        }

        public int Unlock()
        {
            int count = Interlocked.Decrement(ref locks);
            if (count == 0)
                context?.ExitThread();
            return count;
        }

        /// <summary>Runs the message loop until the last object releases its lock.</summary>
        public void Run()
        {
            context = new ApplicationContext();
            running.Set();
            Application.Run(context);
        }
    }
}
