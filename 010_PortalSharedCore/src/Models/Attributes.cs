/*
 * Attribute model: Attributes fixes the key to int and adds the non-generic IAttribute, while
 * Attributes<TKey> maps the entity id onto AttributeId.
 */
namespace Portal.Shared.Core.Models
{
    using System;
    using Portal.Shared.Core.Interfaces;
    public abstract class Attributes : Attributes<int>, IAttribute
    {

    }

    public abstract class Attributes<TKey> : BaseEntity<TKey>
                                        , IAttribute<TKey>
        where TKey : IEquatable<TKey>
    {
        public TKey AttributeId { get; set; }

        public Guid TypeCodeId { get; set; }

        /// <summary>
        /// Nullable so a text-valued attribute, which sets Value instead, can leave the value code
        /// empty.
        /// </summary>
        public Guid? ValueCodeId { get; set; }

        public string Value { get; set; }

        public bool Active { get; set; }
        public virtual Code TypeCode { get; set; }

        protected override TKey _EntityId
        {
            get
            {
                return this.AttributeId;
            }
            set
            {
                this.AttributeId = value;
            }
        }
    }
}
