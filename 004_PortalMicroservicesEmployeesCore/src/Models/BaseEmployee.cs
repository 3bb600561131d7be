/*
 * Root employee entity, holding scalar personal fields and virtual navigation properties to
 * related records such as addresses, assets, bank details, passports and project assignments. Each
 * child type links back through an int EmployeeId. Lookup-style values such as gender,
 * qualification, marital status, blood group and nationality are stored as Guid ids rather than
 * text. The _EntityId override routes the base class's generic id to EmployeeId, so reading or
 * writing either one touches the same value.
 */
using System;
using System.Collections.Generic;
using Portal.Shared.Core.Models;

namespace Portal.Microservices.Employees.Core.Models
{
    public class BaseEmployee : BaseEntity
    {
        public int EmployeeId { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public Guid Gender { get; set; }

        public Guid Qualification { get; set; }

        public Guid MaritalStatus { get; set; }

        public DateTime DateOfBirth { get; set; }

        public Guid BloodGroup { get; set; }

        /// <summary>
        /// Stored as a long, so a leading zero or a plus sign in a phone number cannot be kept.
        /// </summary>
        public long PhoneNumber { get; set; }

        public string PersonalEmail { get; set; }

        public Guid Nationality { get; set; }

        /// <summary>
        /// Nullable, so an employee may have no intern number at all.
        /// </summary>
        public int? InternNumber { get; set; }

        public virtual List<EmployeesAddress> EmployeesAddress { get; set; }

        public virtual List<EmployeesAsset> EmployeesAsset { get; set; }

        public virtual List<EmployeesAttributes> EmployeesAttributes { get; set; }

        public virtual List<EmployeesBank> EmployeesBank { get; set; }

        public virtual List<EmployeesContact> EmployeesContact { get; set; }

        public virtual List<EmployeesEducation> EmployeesEducation { get; set; }

        public virtual List<EmployeesExperience> EmployeesExperience { get; set; }

        public virtual List<EmployeesMedia> EmployeesMedia { get; set; }

        public virtual List<EmployeesNominee> EmployeesNominee { get; set; }

        /// <summary>
        /// A single organization record, whereas every other relation here is a list.
        /// </summary>
        public virtual EmployeesOrganization EmployeesOrganization { get; set; }

        public virtual List<EmployeesPassport> EmployeesPassport { get; set; }

        public virtual List<ProjectAssignation> ProjectAssignation { get; set; }

        public virtual Code TypeCode { get; set; }

        protected override int _EntityId { get { return EmployeeId; } set { EmployeeId = value; } }
    }
}
