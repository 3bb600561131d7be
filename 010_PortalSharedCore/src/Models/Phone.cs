/*
 * Phone number model split into area code, exchange, line and extension strings. Phone fixes the
 * key to int, and Phone<TKey> maps the entity id onto PhoneId.
 */
namespace Portal.Shared.Core.Models
{
    using Portal.Shared.Core.Interfaces;
    using System;
    public abstract class Phone : Phone<int>
    {
    }

    public abstract class Phone<TKey> : BaseEntity<TKey>
        where TKey : IEquatable<TKey>
    {
        protected override TKey _EntityId
        {
            get { return PhoneId; }
            set { PhoneId = value; }
        }

        /// <summary>
        ///A unique identifier for the phone.
        /// </summary>
        public TKey PhoneId { get; set; }

        public Guid TypeCodeId { get; set; }

        /// <summary>
        /// The parts are strings, so leading zeros survive.
        /// </summary>
        public string AreaCode { get; set; }

        public string Exchange { get; set; }

        public string Line { get; set; }

        public string Extension { get; set; }

        public virtual Code TypeCode { get; set; }
    }
}
