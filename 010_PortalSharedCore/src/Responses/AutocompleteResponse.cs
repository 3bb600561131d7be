/*
 * Autocomplete result with a key, a name and a number; the non-generic form fixes the key to int.
 */
namespace Portal.Shared.Core.Responses
{
    using System;

    public class AutocompleteResponse : AutocompleteResponse<int>
    {
    }

    public class AutocompleteResponse<TKey>
        where TKey : IEquatable<TKey>
    {
        public TKey Id { get; set; }

        public string Name { get; set; }

        public int Number { get; set; }
    }
}
