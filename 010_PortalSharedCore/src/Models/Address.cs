/*
 * Address model with a generic key: Address fixes the key to int, and Address<TKey> routes the
 * base entity's abstract _EntityId to AddressId. Setting the entity id through IEntity therefore
 * writes AddressId, and reading it returns AddressId.
 */
namespace Portal.Shared.Core.Models
{
    using Portal.Shared.Core.Interfaces;

    using System;

    public abstract class Address : Address<int>
    {
    }

    public abstract class Address<TKey> : BaseEntity<TKey>
                                            , IAddress<TKey>
        where TKey : IEquatable<TKey>
    {
        protected override TKey _EntityId
        {
            get { return this.AddressId; }
            set { this.AddressId = value; }
        }

        public TKey AddressId { get; set; }

        public Guid TypeCodeId { get; set; }

        public string Name { get; set; }

        public string Line1 { get; set; }

        public string Line2 { get; set; }

        public string City { get; set; }

        public Guid State { get; set; }

        public string Zip { get; set; }

        /// <summary>
        /// Both coordinates are nullable, so an address can be stored without a geocode.
        /// </summary>
        public decimal? Latitude { get; set; }

        public decimal? Longitude { get; set; }

        public virtual Code TypeCode { get; set; }
    }
}
