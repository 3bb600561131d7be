namespace Portal.Shared.Core.Models
{
    using Portal.Shared.Core.Enums;
    using Portal.Shared.Core.Interfaces;

    using System;

    /// <summary>
    /// The BaseEntity is used to classify all of the
    /// base abstract Model extensions and implementations.
    /// </summary>
    public abstract class BaseEntity : BaseEntity<int>, IEntity
    {
    }

    /// <summary>
    /// The BaseEntity is used to classify all of the 
    /// base abstract Model extensions and implementations.
    /// </summary>
    public abstract class BaseEntity<TKey> : BaseObject
        , IEntity<TKey>
        where TKey : IEquatable<TKey>
    {
        protected abstract TKey _EntityId { get; set; }

        /// <summary>
        /// Explicit implementation: EntityId is reachable only through an IEntity&lt;TKey&gt;
        /// reference, and it reads or writes the subclass's own key.
        /// </summary>
        TKey IEntity<TKey>.EntityId {
            get { return this._EntityId; }
            set { this._EntityId = value; }
        }
        public DateTime Created { get; set; }

        public string CreatedBy { get; set; }

        public DateTime Modified { get; set; }

        public string ModifiedBy { get; set; }

        public void PopulateMetadata(string username)
        {
            // Created fields are set only for Added objects; Modified fields are set every time.
            // Times are local DateTime.Now values read separately, so they can differ by ticks.
            if (this.ObjectState == ObjectState.Added)
            {
                this.Created = DateTime.Now;
                this.CreatedBy = username;
            }
            this.Modified = DateTime.Now;
            this.ModifiedBy = username;
        }
    }
}
