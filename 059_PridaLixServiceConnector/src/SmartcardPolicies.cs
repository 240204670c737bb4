namespace PridaLix.ServiceConnector
{
    using Polly;
    using Polly.CircuitBreaker;
    using Polly.Retry;
    using Polly.Timeout;
    using System;
    using System.Threading;

    public static class SmartcardPolicies
    {
        /// <summary>
        /// Builds a fresh policy chain on every call, so circuit-breaker counts start at zero each
        /// time ExecWithPolicies runs.
        /// </summary>
        public static Polly.Wrap.PolicyWrap<T> CreatePolicy<T>(Func<SmartcardWorker> recreateWorker)
        {
            // Retry: tentativi con backoff esponenziale
            RetryPolicy retryPolicy = Policy.Handle<Exception>().WaitAndRetry(new[] {
                TimeSpan.FromMilliseconds(500),
                TimeSpan.FromSeconds(1),
                TimeSpan.FromSeconds(2)
            }, (ex, timespan, retryCount, context) =>
            {
            });

            // Timeout per singola invocazione: se non completato in X -> lancia TimeoutRejectedException
            TimeoutPolicy<T> timeoutPolicy = Policy.Timeout<T>(TimeSpan.FromSeconds(15), TimeoutStrategy.Pessimistic);

            // CircuitBreaker: se ci sono N fallimenti consecutivi, apri per T secondi
            CircuitBreakerPolicy circuitBreakerPolicy = Policy
                .Handle<Exception>()
                .CircuitBreaker(exceptionsAllowedBeforeBreaking: 5, durationOfBreak: TimeSpan.FromSeconds(30),
                onBreak: (ex, timespan) =>
                {
                },
                onReset: () =>
                {
                });

            // Recreates the worker, then always throws InvalidOperationException. Exceptions not
            // matched here reach the caller unchanged.
            var fallbackPolicy = Policy<T>
                .Handle<TimeoutRejectedException>()
                .Or<BrokenCircuitException>()
                .Or<Exception>(ex => ex.Message.IndexOf("smartcard", StringComparison.OrdinalIgnoreCase) >= 0)
                .Fallback<T>(ct =>
                {
                    // ripristina il worker dedicato (recreateWorker restituisce nuovo oggetto)
                    try { recreateWorker?.Invoke(); } catch { /* swallow */ }
                    // dopo ripristino, lancia eccezione per far decidere ai chiamanti (o il retry)
                    throw new InvalidOperationException("operazione smartcard ripristinata dopo fallback");
                });

            // From outermost to innermost: fallback, breaker, timeout, retry. The 15 s pessimistic
            // timeout spans up to four attempts plus 3.5 s of waits, and the breaker counts one
            // failure per execution.
            return fallbackPolicy.Wrap(circuitBreakerPolicy).Wrap(timeoutPolicy).Wrap(retryPolicy);
        }

        // convenience method: esegue "op" tramite worker con policy
        public static T ExecWithPolicies<T>(SmartcardWorker worker, Func<T> op, Func<SmartcardWorker> recreate)
        {
            var policy = CreatePolicy<T>(recreate);
            return policy.Execute(() => worker.Run(op));
        }
    }
}
