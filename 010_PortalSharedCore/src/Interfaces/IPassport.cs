/*
 * Passport record with a generic key; both dates are non-nullable DateTime values.
 */
using System;

namespace Portal.Shared.Core.Interfaces
{
    public interface IPassport<TKey> where TKey : IEquatable<TKey>
    {
        TKey PassportId { get; set; }
        string PassportNumber { get; set; }
        DateTime PassportIssueDate { get; set; }
        DateTime PassportExpiryDate { get; set; }
    }
}
