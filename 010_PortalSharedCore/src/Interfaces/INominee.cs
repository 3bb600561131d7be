/*
 * Nominee record with a generic key; NomineeShare is a whole number.
 */
using System;

namespace Portal.Shared.Core.Interfaces
{
    public interface INominee<TKey> where TKey : IEquatable<TKey>
    {
        TKey NomineeId { get; set; }
        bool Nominee { get; set; }
        Guid TypeCodeId { get; set; }
        int NomineeShare { get; set; }
    }
}
