/*
 * Visa model: Visa fixes the key to int, and Visa<TKey> maps the entity id onto VisaId.
 */
namespace Portal.Shared.Core.Models
{
    using Portal.Shared.Core.Interfaces;
    using System;

    public abstract class Visa : Visa<int>
    {
    }

    public abstract class Visa<TKey> : BaseEntity<TKey>
                                            , IVisa<TKey>
        where TKey : IEquatable<TKey>
    {
        protected override TKey _EntityId
        {
            get { return this.VisaId; }
            set { this.VisaId = value; }
        }

        public TKey VisaId { get; set; }

        public Guid VisaType { get; set; }

        /// <summary>
        /// Issue and expiry dates are not nullable, so unset values read as DateTime.MinValue.
        /// </summary>
        public DateTime VisaIssueDate { get; set; }

        public DateTime VisaExpiryDate { get; set; }

        public Guid Country { get; set; }

        public virtual Code TypeCode { get; set; }
    }
}
