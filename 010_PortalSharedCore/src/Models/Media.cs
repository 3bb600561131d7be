/*
 * Media model: Media fixes the key to int, and Media<TKey> maps the entity id onto MediaId. Each
 * item pairs a type code and a size code with a URL, key, display text and data, plus Order and
 * Active fields.
 */
namespace Portal.Shared.Core.Models
{
    using Portal.Shared.Core.Interfaces;
    using System;
    public abstract class Media : Media<int>
    {
    }

    public abstract class Media<TKey> : BaseEntity<TKey> where TKey : IEquatable<TKey>
    {
        protected override TKey _EntityId
        {
            get { return this.MediaId; }
            set { this.MediaId = value; }
        }

        /// <summary>
        ///A unique identifier for the media.
        /// </summary>
        public TKey MediaId { get; set; }

        public Guid TypeCodeId { get; set; }

        public Guid SizeCodeId { get; set; }

        public string Url { get; set; }

        public string Key { get; set; }

        public string DisplayText { get; set; }

        public string Data { get; set; }

        public short Order { get; set; }

        public bool Active { get; set; }

        public virtual Code TypeCode { get; set; }
    }
}
