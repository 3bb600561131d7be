using System;
using System.Collections.Generic;

namespace Portal.Shared.Core.Helpers
{
    /// <summary>
    /// Provides the ability to switch on types rather than values
    /// </summary>
    public class TypeSwitch
    {
        /// <summary>
        /// Matches on the exact runtime type only, so base types and interfaces are not found.
        /// </summary>
        readonly Dictionary<Type, Action<object>> matches = new Dictionary<Type, Action<object>>();
        /// <summary>
        /// Registering the same type twice throws because Dictionary.Add rejects duplicate keys.
        /// </summary>
        public TypeSwitch Case<T>(Action<T> action) { matches.Add(typeof(T), (x) => action((T)x)); return this; }
        /// <summary>
        /// Throws KeyNotFoundException when no case was registered for the type, and fails on a
        /// null argument.
        /// </summary>
        public void Switch(object x) { matches[x.GetType()](x); }
    }
}
