/*
 * Asset allocation record with a generic key, while AllocatedBy and ApprovedBy are plain ints.
 */
using System;

namespace Portal.Shared.Core.Interfaces
{
    public interface IAssets<TKey> where TKey : IEquatable<TKey>
    {
        TKey AssetId { get; set; }
        Guid TypeCodeId { get; set; }
        string SerialNo { get; set; }
        Guid Status { get; set; }
        DateTime AllocatedDate { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset return date holds DateTime's default value.
        /// </summary>
        DateTime ReturnDate { get; set; }
        int AllocatedBy { get; set; }
        int ApprovedBy { get; set; }
        Guid StatusPriorCondition { get; set; }
        Guid StatusPostCondition { get; set; }
        string Remarks { get; set; }
    }
}
