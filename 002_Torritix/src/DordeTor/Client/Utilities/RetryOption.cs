using System;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Fluent settings for a retry loop. Each setter returns this so calls can be chained.
    /// </summary>
    public class RetryOption<TResponse>
    {
        /// <summary>
        /// Method for Pre-Retry Handler
        /// </summary>
        internal Func<TResponse, int, bool> PreRetryHandler { get; private set; }

        /// <summary>
        /// Method for Post-Retry Handler
        /// </summary>
        internal Func<TResponse, int, TResponse> PostRetryHandler { get; private set; }

        /// <summary>
        /// Method for making retry based on condition 
        /// </summary>
        internal Func<TResponse, int, bool> RetryCondition { get; private set; }

        /// <summary>
        /// Maximum number of retry count
        /// </summary>
        internal int MaxRetryCount { get; private set; }

        /// <summary>
        /// Interval between each retries
        /// </summary>
        internal int RetryInterval { get; private set; }

        /// <summary>
        /// Method to run before each retry
        /// </summary>
        /// <param name="handler"></param>
        /// <returns></returns>
        public RetryOption<TResponse> OnBeginRetry(Func<TResponse, int, bool> handler)
        {
            // Replaces any handler set earlier. Only one begin handler is kept.
            PreRetryHandler = handler;
            return this;
        }

        /// <summary>
        /// Method to run after each retry
        /// </summary>
        /// <param name="handler"></param>
        /// <returns></returns>
        public RetryOption<TResponse> OnEndRetry(Func<TResponse, int, TResponse> handler)
        {
            // Replaces any handler set earlier. Its result is a TResponse, so it can substitute
            // the response.
            PostRetryHandler = handler;
            return this;
        }

        /// <summary>
        /// Method to make retry based on condition
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public RetryOption<TResponse> RetryWhen(Func<TResponse, int, bool> condition)
        {
            // Replaces any condition set earlier. The condition receives the response and an int,
            // same as the begin handler.
            RetryCondition = condition;
            return this;
        }

        /// <summary>
        /// Set no. of retry attempt by user
        /// </summary>
        /// <param name="retry">maximum number of attempt</param>
        /// <returns></returns>
        public RetryOption<TResponse> RetryAttempts(int retry)
        {
            // Negative counts are clamped to zero rather than rejected, so RetryAttempts(-3) means
            // no retries.
            if (retry < 0)
            {
                retry = 0;
            }
            MaxRetryCount = retry;
            return this;
        }

        /// <summary>
        /// Sets retry interval between each retries
        /// </summary>
        /// <param name="retryInterval">time interval between each retries in milli seconds</param>
        /// <returns></returns>
        public RetryOption<TResponse> SetRetryInterval(int retryInterval)
        {
            // Negative intervals are clamped to zero. A value of 0 means no delay between
            // attempts.
            if (retryInterval < 0)
            {
                retryInterval = 0;
            }
            RetryInterval = retryInterval;
            return this;
        }
    }
}
