using System.Reflection;

namespace Portal.Shared.Core.Helpers
{
    /// <summary>
    /// Reflection helpers that set properties by name without throwing.
    /// </summary>
    public static class TypeHelpers
    {
        /// <summary>
        /// Set the value of a public instance property if it exists.
        /// </summary>
        public static void TrySetProperty(object obj, string property, object value)
        {
            // A missing or read-only property is silently ignored.
            var prop = obj.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance);
            if (prop != null && prop.CanWrite)
                prop.SetValue(obj, value, null);
        }
    }
}
