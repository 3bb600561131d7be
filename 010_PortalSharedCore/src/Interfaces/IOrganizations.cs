/*
 * Organization record for a person with a generic key; ReportingManager is a plain int while most
 * other references, such as Department and Band, are Guids, and OfficialContactNumber is a long.
 */
using System;

namespace Portal.Shared.Core.Interfaces
{
   public interface IOrganizations<TKey> where TKey : IEquatable<TKey>
    {
        TKey OrganizationId { get; set; }
        DateTime DateOfJoining { get; set; }
        bool Active { get; set; }
        Guid Category { get; set; }
        Guid Designation { get; set; }
        int ReportingManager { get; set; }
        Guid Department { get; set; }
        string OfficialMailId { get; set; }
        long OfficialContactNumber { get; set; }
        string DeskId { get; set; }
        Guid OfficeLocation { get; set; }
        Guid CurrentWorkingLocation { get; set; }
        Guid Band { get; set; }
        Guid ReportingManagerType { get; set; }
    }
}
