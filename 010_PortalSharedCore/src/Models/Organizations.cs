/*
 * Organization model: Organizations fixes the key to int, and Organizations<TKey> maps the entity
 * id onto OrganizationId. Most classification fields, such as Category, Designation, Department
 * and Band, are Guids.
 */
namespace Portal.Shared.Core.Models
{
    using Portal.Shared.Core.Interfaces;
    using System;
    
    public abstract class Organizations : Organizations<int>
    {
    }

    public abstract class Organizations<TKey> : BaseEntity<TKey>
            , IOrganizations<TKey>
        where TKey : IEquatable<TKey>
    {
        protected override TKey _EntityId
        {
            get { return this.OrganizationId; }
            set { this.OrganizationId = value; }
        }

        public TKey OrganizationId { get; set; }

        public DateTime DateOfJoining { get; set; }

        public bool Active { get; set; }

        public Guid Category { get; set; }

        public Guid Designation { get; set; }

        /// <summary>
        /// An int whatever TKey is, unlike the Guid-typed fields around it.
        /// </summary>
        public int ReportingManager { get; set; }

        public Guid Department { get; set; }

        public string OfficialMailId { get; set; }
        public Int64 OfficialContactNumber { get; set; }
        public string DeskId { get; set; }

        public Guid OfficeLocation { get; set; }

        public Guid CurrentWorkingLocation { get; set; }

        public Guid Band { get; set; }

        public Guid ReportingManagerType { get; set; }

        public bool TimeSheetEnable { get; set; }

        /// <summary>
        /// Nullable, so TimeSheetEnable can be true or false with no date recorded.
        /// </summary>
        public DateTime? TSEnableDate { get; set; }

        public virtual Code TypeCode { get; set; }
    }
}
