namespace Portal.Shared.Core.Responses
{
    using Newtonsoft.Json;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Int-keyed form whose constructors forward unchanged to the generic base.
    /// </summary>
    public class BatchCommandResponse : BatchCommandResponse<int>
    {
        public BatchCommandResponse()
            : base()
        {
        }

        /// <summary>
        /// Newtonsoft deserializes through this constructor, filling Success and EntityIds by
        /// parameter name; the counts stay 0 and Exceptions stays null, since their setters are
        /// private.
        /// </summary>
        [JsonConstructor]
        public BatchCommandResponse(bool success, List<int> entityIds)
            : base(success, entityIds)
        {
        }

        /// <summary>
        /// The number processed.
        /// </summary>
        /// <param name="successCount">The number of successes.</param>
        public BatchCommandResponse(int successCount)
            : base(successCount)
        {
        }

        /// <summary>
        /// Designed from AllOrNothing batch operations
        /// </summary>
        /// <param name="successCount">The number of successes.</param>
        public BatchCommandResponse(int successCount, int failureCount, bool faultTolerant = true)
            : base(successCount, failureCount, faultTolerant)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="successCount">The number of successes.</param>
        public BatchCommandResponse(int successCount, int failureCount, int attemptCount, bool faultTolerant = true)
            : base(successCount, failureCount, attemptCount, faultTolerant)
        {
        }


        /// <summary>
        /// Construct the exception
        /// </summary>
        /// <param name="ex">the exception</param>
        public BatchCommandResponse(Exception ex)
            : base(ex)
        {
        }

        public BatchCommandResponse(IEnumerable<Exception> exceptions)
            : base(exceptions)
        {
        }
    }

    /// <summary>
    /// The batch command response contains the 
    /// processed entity ids and the success count.
    /// </summary>
    public class BatchCommandResponse<TKey> : CommandResponse<TKey>
        where TKey : IEquatable<TKey>
    {
        /// <summary>
        /// Null unless a constructor that takes entityIds set it; the count constructors leave it
        /// null.
        /// </summary>
        public List<TKey> EntityIds { get; private set; }

        public int AttemptCount { get; private set; }

        public int SuccessCount { get; private set; }

        public int FailureCount { get; private set; }

        /// <summary>
        /// Parameterless form leaves Success false, every count 0 and both lists null.
        /// </summary>
        public BatchCommandResponse()
            : base()
        {
        }

        public BatchCommandResponse(bool success, List<TKey> entityIds)
            : base(success)
        {
            this.EntityIds = entityIds;
        }

        /// <summary>
        /// The number processed with all successes.
        /// </summary>
        /// <param name="successCount">The number of successes.</param>
        public BatchCommandResponse(int successCount)
            : base(true)
        {
            // Success is always true here, even for 0. For example, 5 gives 5 attempts, 5
            // successes and 0 failures.
            this.SuccessCount = successCount;
            this.FailureCount = 0;
            this.AttemptCount = successCount;
        }


        /// <summary>
        /// Designed from AllOrNothing batch operations
        /// </summary>
        /// <param name="successCount">The number of successes.</param>
        public BatchCommandResponse(int successCount, int failureCount, bool faultTolerant = true)
            : base(faultTolerant ? successCount > failureCount : failureCount == 0)
        {
            // With faultTolerant, success needs strictly more successes than failures: 3/2
            // succeeds, while 2/2 and 0/0 fail. Without it, any failure fails the batch, and 0/0
            // succeeds.
            this.SuccessCount = successCount;
            this.FailureCount = failureCount;
            // Attempts are derived from the two counts, e.g. 3 successes and 2 failures give 5.
            this.AttemptCount = successCount + failureCount;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="successCount">The number of successes.</param>
        public BatchCommandResponse(int successCount, int failureCount, int attemptCount, bool faultTolerant = true)
            : base(faultTolerant ? successCount > failureCount : failureCount == 0 && (successCount + failureCount == attemptCount))
        {
            // AttemptCount is stored as given, even when it differs from the sum. Only strict mode
            // checks it: 3 successes, 0 failures and 5 attempts is a failure. Tolerant mode
            // ignores attempts.
            this.SuccessCount = successCount;
            this.FailureCount = failureCount;
            this.AttemptCount = attemptCount;
        }

        public BatchCommandResponse(Exception ex)
            : base(ex)
        {
        }

        public BatchCommandResponse(IEnumerable<Exception> exceptions)
            : base(exceptions)
        {
        }
        /// <summary>
        /// Deserialization path for the generic form; a non-null ex overrides exceptions in the
        /// base constructor. Counts are not parameters, so they stay 0.
        /// </summary>
        [JsonConstructor]
        public BatchCommandResponse(bool success, List<TKey> entityIds, Exception ex, IEnumerable<Exception> exceptions)
            : base(success, ex, exceptions)
        {
            this.EntityIds = entityIds;
        }

    }
}
