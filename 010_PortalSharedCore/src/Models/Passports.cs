/*
 * Passport model: Passports fixes the key to int, and Passports<TKey> maps the entity id onto
 * PassportId.
 */
namespace Portal.Shared.Core.Models
{
    using System;
    using Portal.Shared.Core.Interfaces;
    public abstract class Passports : Passports<int>
    {
    }

    public abstract class Passports<TKey> : BaseEntity<TKey>
                                            , IPassport<TKey>
        where TKey : IEquatable<TKey>
    {
        protected override TKey _EntityId
        {
            get { return this.PassportId; }
            set { this.PassportId = value; }
        }

        public TKey PassportId { get; set; }

        public string PassportNumber { get; set; }

        public DateTime PassportIssueDate { get; set; }

        /// <summary>
        /// Not nullable, so an unset expiry reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime PassportExpiryDate { get; set; }

        public virtual Code TypeCode { get; set; }

    }
}
