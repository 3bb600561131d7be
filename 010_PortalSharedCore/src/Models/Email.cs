/*
 * Email address model: Email fixes the key to int, and Email<TKey> maps the entity id onto
 * EmailId. Unlike most models here, it adds no model interface beyond BaseEntity's.
 */
namespace Portal.Shared.Core.Models
{
    using Portal.Shared.Core.Interfaces;
    using System;

    public abstract class Email : Email<int>
    {
    }

    public abstract class Email<TKey> : BaseEntity<TKey> where TKey : IEquatable<TKey>
    {
        protected override TKey _EntityId
        {
            get { return EmailId; }
            set { EmailId = value; }
        }

        /// <summary>
        ///A unique identifier for the user's email.
        /// </summary>
        public TKey EmailId { get; set; }

        public Guid TypeCodeId { get; set; }

        public string Address { get; set; }

        public string Description { get; set; }

        public virtual Code TypeCode { get; set; }
    }
}
