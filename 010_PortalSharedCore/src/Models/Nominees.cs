/*
 * Nominee model: Nominees fixes the key to int, and Nominees<TKey> maps the entity id onto
 * NomineeId.
 */
namespace Portal.Shared.Core.Models
{
    using Portal.Shared.Core.Interfaces;
    using System;
    public abstract class Nominees : Nominees<int>
    {
    }

    public abstract class Nominees<TKey> : BaseEntity<TKey>
            , INominee<TKey>
        where TKey : IEquatable<TKey>
    {
        protected override TKey _EntityId
        {
            get { return this.NomineeId; }
            set { this.NomineeId = value; }
        }

        public TKey NomineeId { get; set; }

        public bool Nominee { get; set; }

        public Guid TypeCodeId { get; set; }

        public int NomineeShare { get; set; }

        /// <summary>
        /// An int whatever TKey is, matching the int key of the Contacts navigation property below.
        /// </summary>
        public int ContactId { get; set; }

        public virtual Code TypeCode { get; set; }

        public virtual Contacts Contacts { get; set; }
    }
}
