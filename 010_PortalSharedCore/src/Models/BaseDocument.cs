/*
 * Document base holding a list of System.Attribute objects, which the constructor starts out
 * empty.
 */
using System;
using System.Collections.Generic;

namespace Portal.Shared.Core.Models
{
    public class BaseDocument
    {
        public List<System.Attribute> Attributes { get; set; }

        public BaseDocument()
        {
            this.Attributes = new List<System.Attribute>();
        }
    }
}
