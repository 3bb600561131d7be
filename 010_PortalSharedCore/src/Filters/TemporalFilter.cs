using System;

namespace Portal.Shared.Core.Filters
{
    /// <summary>
    /// Provides the ability to filter by effective dates.
    ///
    /// Note, this is an abstract class because in order to enforce
    /// a type safe set of filters for each temporal object, any
    /// concrete classes must inherit on this class.
    /// </summary>
    public abstract class TemporalFilter : PrimaryFilter
    {
        /// <summary>
        /// Protected, so only filters for specific temporal types can be created.
        /// </summary>
        protected TemporalFilter()
        {

        }

        /// <summary>
        /// Effective start date for range filters
        /// </summary>
        public DateTime? From
        { get; set; }

        /// <summary>
        /// Effective end date for range filters
        /// </summary>
        public DateTime? To
        { get; set; }
    }
}
