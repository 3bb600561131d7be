/*
 * Visa record with a generic key; VisaType and Country are Guids, and both dates are non-nullable.
 */
using System;

namespace Portal.Shared.Core.Interfaces
{
    public interface IVisa<TKey> where TKey : IEquatable<TKey>
    {
        TKey VisaId { get; set; }
        Guid VisaType { get; set; }
        DateTime VisaIssueDate { get; set; }
        DateTime VisaExpiryDate { get; set; }
        Guid Country { get; set; }
    }
}
