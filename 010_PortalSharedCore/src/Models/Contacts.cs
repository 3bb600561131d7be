/*
 * Contact model: Contacts fixes the key to int, and Contacts<TKey> maps the entity id onto
 * ContactId.
 */
using Portal.Shared.Core.Interfaces;
using System;

namespace Portal.Shared.Core.Models
{
    public abstract class Contacts : Contacts<int>
    {
    }

    public abstract class Contacts<TKey> : BaseEntity<TKey>
            , IContacts<TKey>
        where TKey : IEquatable<TKey>
    {
        protected override TKey _EntityId
        {
            get { return this.ContactId; }
            set { this.ContactId = value; }
        }

        public TKey ContactId { get; set; }

        public string Name { get; set; }

        public Guid Relationship { get; set; }

        /// <summary>
        /// Stored as a long, so leading zeros, a plus sign or separators in the dialled number are
        /// not kept.
        /// </summary>
        public long ContactNumber { get; set; }

        public string Location { get; set; }

        public Guid TypeCodeId { get; set; }

        public virtual Code TypeCode { get; set; }
    }
}
