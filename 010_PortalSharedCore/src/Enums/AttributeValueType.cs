/*
 * Attribute value kinds, with explicit values 0 to 2 that stay fixed if members are reordered.
 */
using System;

namespace Portal.Shared.Core.Enums
{
    public enum AttributeValueType
    {
        Text = 0,
        Single = 1,
        Multiple = 2
    }
}
