/*
 * Runs submitted delegates one at a time, in queue order, on a single background STA thread. Run
 * and RunAsync wrap each delegate in a WorkItem whose TaskCompletionSource carries the result or
 * exception back to the caller; Run blocks until it completes, while RunAsync returns the task.
 * When a mutex name is given, each item runs while holding that named system mutex, so every
 * SmartcardWorker using the same name, in any process, is serialized too. Dispose stops new
 * submissions, lets already queued items run, and waits up to five seconds for the thread.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace PridaLix.ServiceConnector
{
    /// <summary>
    /// Serializza su un thread STA dedicato tutte le operazioni smartcard
    /// (Pkcs11, Pkcs11Interop, X509, CAdES, Adobe). Le eccezioni sollevate
    /// durante l'esecuzione vengono marshallizzate al chiamante via TaskCompletionSource.
    /// </summary>
    public sealed class SmartcardWorker : IDisposable
    {
        /// <summary>
        /// Unbounded queue with one consumer, WorkerLoop, so adding never waits for capacity.
        /// </summary>
        private readonly BlockingCollection<IWorkItem> _queue = new BlockingCollection<IWorkItem>();
        private readonly Thread _thread;
        private readonly Mutex _crossProcessMutex;
        private volatile bool _disposed;

        public SmartcardWorker(string crossProcessMutexName = null)
        {
            _thread = new Thread(WorkerLoop) { IsBackground = true, Name = "SmartcardWorker" };
            // The apartment state must be set before Start; changing it after the thread has
            // started throws.
            _thread.SetApartmentState(ApartmentState.STA);
            if (!string.IsNullOrEmpty(crossProcessMutexName))
                _crossProcessMutex = new Mutex(false, crossProcessMutexName);
            _thread.Start();
        }

        public T Run<T>(Func<T> func, CancellationToken ct = default(CancellationToken))
        {
            if (_disposed) throw new ObjectDisposedException(nameof(SmartcardWorker));
            var item = new WorkItem<T>(func);
            // The token can only cancel the Add; once an item is queued, it runs. If Dispose has
            // already called CompleteAdding, Add throws InvalidOperationException.
            _queue.Add(item, ct);
            // GetResult rethrows the delegate's own exception rather than an AggregateException.
            // Run must not be called from inside a delegate already running on the worker, because
            // the only thread that could complete the item would be waiting for itself.
            return item.Task.GetAwaiter().GetResult();
        }

        public Task<T> RunAsync<T>(Func<T> func, CancellationToken ct = default(CancellationToken))
        {
            if (_disposed) throw new ObjectDisposedException(nameof(SmartcardWorker));
            var item = new WorkItem<T>(func);
            _queue.Add(item, ct);
            return item.Task;
        }

        public void Run(Action action, CancellationToken ct = default(CancellationToken))
        {
            // The null result only lets the action reuse the generic path.
            Run<object>(() => { action(); return null; }, ct);
        }

        private void WorkerLoop()
        {
            foreach (var item in _queue.GetConsumingEnumerable())
            {
                try
                {
                    if (_crossProcessMutex != null)
                    {
                        // If the wait times out after two minutes, only this item fails; the loop
                        // continues with the next item.
                        if (!_crossProcessMutex.WaitOne(TimeSpan.FromMinutes(2)))
                        {
                            item.SetException(new TimeoutException("impossibile ottenere il mutex globale smartcard in 120s"));
                            continue;
                        }
                    }
                    try
                    {
                        item.Execute();
                    }
                    finally
                    {
                        // The release sits in finally so that a throwing delegate does not leave
                        // the mutex held. ReleaseMutex must run on the thread that acquired it,
                        // which holds here because every item runs on this one thread.
                        if (_crossProcessMutex != null)
                            _crossProcessMutex.ReleaseMutex();
                    }
                }
                catch (Exception ex)
                {
                    // Delegate exceptions pass through the inner finally and reach the caller from
                    // here via the task.
                    item.SetException(ex);
                }
            }
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            // After CompleteAdding, GetConsumingEnumerable finishes the items still queued and
            // then ends WorkerLoop.
            _queue.CompleteAdding();
            bool terminato = false;
            try { terminato = _thread.Join(TimeSpan.FromSeconds(5)); } catch { }
            // If the thread is still running after five seconds, the queue and mutex are left
            // undisposed because the loop may still be using them.
            if (!terminato) return;
            _queue.Dispose();
            if (_crossProcessMutex != null) _crossProcessMutex.Dispose();
        }

        private interface IWorkItem
        {
            void Execute();
            void SetException(Exception ex);
        }

        private sealed class WorkItem<T> : IWorkItem
        {
            private readonly Func<T> _func;
            private readonly TaskCompletionSource<T> _tcs = new TaskCompletionSource<T>();

            public Task<T> Task { get { return _tcs.Task; } }

            public WorkItem(Func<T> func)
            {
                // A null delegate is rejected here, before anything is queued.
                _func = func ?? throw new ArgumentNullException(nameof(func));
            }

            public void Execute()
            {
                T result = _func();
                _tcs.TrySetResult(result);
            }

            public void SetException(Exception ex)
            {
                _tcs.TrySetException(ex);
            }
        }
    }
}
