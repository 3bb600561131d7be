/*
 * Project record with a generic key; Manager is a plain int, while Code and Status are Guids.
 */
using System;

namespace Portal.Shared.Core.Interfaces
{
    public interface IProject<TKey> where TKey : IEquatable<TKey>
    {
        TKey ProjectId { get; set; }
        string ClientName { get; set; }
        string ClientManager { get; set; }
        Guid Code { get; set; }
        int Manager { get; set; }
        Guid Status { get; set; }
        bool IsShift { get; set; }
    }
}
