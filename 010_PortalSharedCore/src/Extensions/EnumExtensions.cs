/*
 * Reflection and conversion helpers for any enum value: its numeric value, the text of a
 * Description attribute on its member (falling back to the member name), and a bitwise flag test.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Portal.Shared.Core.Extensions
{
    public static class EnumExtensions
    {
        public static int GetEntityTypeId(this Enum et)
        {
            return Convert.ToInt32(et);
        }

        public static string GetDescription(this Enum et)
        {
            var field = et.GetType().GetField(et.ToString());
            var attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return et.ToString();
        }

        public static bool IsSet(this Enum input, Enum matchTo)
        {
            // True when the two values share any bit, not all of them: 6 & 3 = 2, so the result is
            // true.
            return (Convert.ToUInt32(input) & Convert.ToUInt32(matchTo)) != 0;
        }
    }
}
