/*
 * Education record with a generic key; YearOfPassing is held as text and Score as a decimal.
 */
using System;

namespace Portal.Shared.Core.Interfaces
{
    public interface IEducation<TKey> where TKey : IEquatable<TKey>
    {
        TKey EducationId { get; set; }
        Guid TypeCodeId { get; set; }
        string YearOfPassing { get; set; }
        string Board { get; set; }
        string Institute { get; set; }
        decimal Score { get; set; }
        string Stream { get; set; }
    }
}
