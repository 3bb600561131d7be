/*
 * Address record with a caller-chosen key type; State is a Guid, and Latitude and Longitude are
 * nullable, unlike the pair on IGeospatial.
 */
using System;

namespace Portal.Shared.Core.Interfaces
{
    public interface IAddress<TKey> where TKey : IEquatable<TKey>
    {
        TKey AddressId { get; set; }
        Guid TypeCodeId { get; set; }
        string Name { get; set; }
        string Line1 { get; set; }
        string Line2 { get; set; }
        string City { get; set; }
        Guid State { get; set; }
        string Zip { get; set; }
        decimal? Latitude { get; set; }
        decimal? Longitude { get; set; }
    }
}
