/*
 * Carries one attribute's value as a single Guid, a list of Guids or text, tagged by Type. The
 * constructor gives Multiple an empty list, so a new instance can be appended to without a null
 * check.
 */
namespace Portal.Shared.Core.Models
{
    using System;
    using System.Collections.Generic;
    using Portal.Shared.Core.Enums;
    public class AttributeValue
    {
        public Guid AttributeTypeCodeId { get; set; }

        public AttributeValueType Type { get; set; }

        public Guid Single { get; set; }

        public List<Guid> Multiple { get; set; }

        public string Text { get; set; }

        public AttributeValue()
        {
            this.Multiple = new List<Guid>();
        }
    }
}
