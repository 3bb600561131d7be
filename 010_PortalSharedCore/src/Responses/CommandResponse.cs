/*
 * Reports whether a command succeeded and which exceptions it raised; the non-generic form fixes
 * TKey to int. The constructors set the private-setter state once. It comes from a bool alone,
 * from an exception whose inner-exception chain is flattened, or from a ready sequence.
 * ExceptionDetails turns the stored exceptions into their messages on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Portal.Shared.Core.Responses
{
    public class CommandResponse : CommandResponse<int>
    {
    }

    /// <summary>
    /// The command response contains a successful boolean result
    /// and any exceptions raised.
    /// </summary>
    public class CommandResponse<TKey>
        where TKey : IEquatable<TKey>
    {
        public bool Success { get; private set; }

        public IEnumerable<Exception> Exceptions { get; private set; }

        /// <summary>
        /// Protected, so only derived responses can start with Success false and no exceptions.
        /// </summary>
        protected CommandResponse()
        {
        }

        public CommandResponse(bool success)
        {
            this.Success = success;
        }

        public CommandResponse(Exception ex)
        {
            this.Success = false;
            this.Exceptions = GetInnerExceptions(ex);
        }

        public CommandResponse(IEnumerable<Exception> exceptions)
        {
            this.Success = false;
            this.Exceptions = exceptions;
        }
        public CommandResponse(bool success, Exception ex, IEnumerable<Exception> exceptions)
        {
            if (ex != null || exceptions != null)
            {
                this.Success = false;
            }
            // Success ends up as the passed value. Exceptions takes ex's chain when ex is given,
            // otherwise the exceptions argument, which may be null.
            this.Success = success;
            if (ex != null) this.Exceptions = GetInnerExceptions(ex);
            else this.Exceptions = exceptions;
        }
        /// <summary>
        /// Utility function for converting Exceptions to strings.
        /// </summary>
        public List<string> ExceptionDetails
        {
            get
            {
                // Returns null, not an empty list, when there are no exceptions, and builds a new
                // list on each read.
                if (this.Exceptions != null && this.Exceptions.Any())
                    return this.Exceptions
                        .Select(e => e.Message).ToList();
                return null;
            }
        }

        /// <summary>
        /// Walks from ex inward through InnerException, so A wrapping B yields A, then B. As an
        /// iterator, the null check and the walk run only when the sequence is enumerated, and
        /// again on each enumeration.
        /// </summary>
        private static IEnumerable<Exception> GetInnerExceptions(Exception ex)
        {
            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }
            var innerException = ex;
            do
            {
                yield return innerException;
                innerException = innerException.InnerException;
            }
            while (innerException != null);
        }
    }
}
