/*
 * Asset allocation model: Assets fixes the key to int, and Assets<TKey> maps the entity id onto
 * AssetId. It records who allocated and approved the item, its status before and after, and the
 * allocation and return dates.
 */
namespace Portal.Shared.Core.Models
{
    using System;
    using Portal.Shared.Core.Interfaces;

    public abstract class Assets : Assets<int>
    {

    }
    public abstract class Assets<TKey> : BaseEntity<TKey>
        , IAssets<TKey>
        where TKey : IEquatable<TKey>
    {
     
        protected override TKey _EntityId
        {
            get { return this.AssetId; }
            set { this.AssetId = value; }
        }
        public TKey AssetId { get; set; }
        public Guid TypeCodeId { get; set; }
        public string SerialNo { get; set; }
        public Guid Status { get; set; }
        public DateTime AllocatedDate { get; set; }
        /// <summary>
        /// Not nullable, so an asset with no return date assigned holds DateTime.MinValue.
        /// </summary>
        public DateTime ReturnDate { get; set; }
        public int AllocatedBy { get; set; }
        public int ApprovedBy { get; set; }
        public Guid StatusPriorCondition { get; set; }
        public Guid StatusPostCondition { get; set; }
        public string Remarks { get; set; }
        public virtual Code TypeCode { get; set; }
    }
}
