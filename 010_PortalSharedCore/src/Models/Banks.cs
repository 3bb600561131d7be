/*
 * Bank account model: Banks fixes the key to int, and Banks<TKey> maps the base entity's id onto
 * BankId, so the generic entity helpers read and write that property.
 */
namespace Portal.Shared.Core.Models
{
    using Portal.Shared.Core.Interfaces;
    using System;

    public abstract class Banks : Banks<int>
    {
    }

    public abstract class Banks<TKey> : BaseEntity<TKey>
        , IBanks<TKey>
        where TKey : IEquatable<TKey>
    {
        protected override TKey _EntityId
        {
            get { return this.BankId; }
            set { this.BankId = value; }
        }

        public TKey BankId { get; set; }

        public string AccountNo { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public Guid TypeCodeId { get; set; }

        public virtual Code TypeCode { get; set; }
    }
}
