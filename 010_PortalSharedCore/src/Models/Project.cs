/*
 * Project model: Project fixes the key to int, and Project<TKey> maps the entity id onto
 * ProjectId.
 */
using System;
using Portal.Shared.Core.Interfaces;

namespace Portal.Shared.Core.Models
{
    public abstract class Project : Project<int> { }
    
    public abstract class Project<TKey> : BaseEntity<TKey>
                                          , IProject<TKey>
        where TKey : IEquatable<TKey>
    {
        protected override TKey _EntityId
        {
            get { return this.ProjectId; }
            set { this.ProjectId = value; }
        }

       public TKey ProjectId { get; set; }

        public string ClientName { get; set; }

        public string ClientManager { get; set; }

        /// <summary>
        /// A Guid property named Code; in type positions such as TypeCode below, Code still names
        /// the Code model class.
        /// </summary>
        public Guid Code { get; set; }

        public int Manager { get; set; }

        public Guid Status { get; set; }

        public bool IsShift { get; set; }

        public Code TypeCode { get; set; }
    }
}
