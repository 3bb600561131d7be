/*
 * Attribute contract: IAttribute fixes the key to int, while IAttribute<TKey> serves other key
 * types; ValueCodeId is nullable beside the free-text Value.
 */
using System;

namespace Portal.Shared.Core.Interfaces
{
    /// <summary>
    /// An int-keyed attribute.
    /// </summary>
    public interface IAttribute : IAttribute<int>
    {
    }

    public interface IAttribute<TKey> where TKey : IEquatable<TKey>
    {
        TKey AttributeId { get; set; }
        Guid TypeCodeId { get; set; }
        Guid? ValueCodeId { get; set; }
        string Value { get; set; }
        bool Active { get; set; }
    }
}
