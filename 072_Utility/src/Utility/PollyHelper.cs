/*
 * Runs a function under a Polly wait-and-retry policy for exceptions of type T2 and returns its
 * result. The last T2 failure is reported through an out parameter instead of being thrown.
 */
using Polly;
using System;
using System.Runtime.ExceptionServices;

namespace Utility
{
    public static class PollyHelper
    {
        public static T1 SyncroExecute<T1, T2>(Func<T1> myMethod, int retryCount, int delay, out T2 lastException) where T2 : Exception
        {
            int del = delay;
            lastException = default(T2);
            T2 lastError = default(T2);

            // With retryCount 3 the function runs up to four times, pausing delay milliseconds
            // before each retry; the callback keeps the latest handled exception.
            var retryPolicy = Policy.Handle<T2>().WaitAndRetry(retryCount, i => TimeSpan.FromMilliseconds(del), (result, timeSpan, currentRetryCount, context) =>
            {
                lastError = (T2)result;
            });

            var res = retryPolicy.ExecuteAndCapture(myMethod);

            if (res.Outcome == OutcomeType.Successful && res.Result != null)
            {
                return res.Result;
            }
            else if (res.FinalException != null)
            {
                // Exceptions outside T2 are rethrown with their original stack trace.
                if (!(res.FinalException is T2))
                    ExceptionDispatchInfo.Capture(res.FinalException).Throw();
                lastException = (T2)res.FinalException;
            }
            else
            {
                lastException = lastError;
            }

            // A successful call that returns null also ends here, with lastException set to the
            // last retried error, if any.
            return default(T1);
        }
    }
}
