/*
 * Bank account record with a generic key; the account number is text.
 */
using System;

namespace Portal.Shared.Core.Interfaces
{
    public interface IBanks<TKey> where TKey : IEquatable<TKey>
    {
        TKey BankId { get; set; }
        string AccountNo { get; set; }
        string Code { get; set; }
        string Name { get; set; }
    }
}
