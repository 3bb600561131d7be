/*
 * Contact record with a generic key; ContactNumber is a long, so leading zeros or a plus sign
 * cannot be kept.
 */
using System;

namespace Portal.Shared.Core.Interfaces
{
    public interface IContacts<TKey> where TKey : IEquatable<TKey>
    {
        TKey ContactId { get; set; }
        string Name { get; set; }    
        Guid Relationship { get; set; }
        long ContactNumber { get; set; }
        string Location { get; set; }
        Guid  TypeCodeId { get; set; }

    }
}
