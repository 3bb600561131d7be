/*
 * Holds one timesheet entry: the hours an employee booked to a project on a date, whether it was
 * submitted, and its approval.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace Portal.Microservices.Register.Core.Models
{
    public class TimeSheets : Portal.Shared.Core.Models.BaseEntity
    {
        /// <summary>
        /// The key is TimeSheetId, singular, although the class name is plural.
        /// </summary>
        public int TimeSheetId { get; set; }
        public string Data { get; set; }
        public Guid ProjectCode { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Hours is a float, so partial hours such as 7.5 fit.
        /// </summary>
        public float Hours { get; set; }
        public Guid Approved { get; set; }
        /// <summary>
        /// Submitted is a bool kept separately from the Guid Approved status.
        /// </summary>
        public bool Submitted { get; set; }
        public int ApprovedBy { get; set; }
        public Guid WorkLocation { get; set; }
        public int ReportingManager { get; set; }
        public int EmployeeId { get; set; }
        public string Remarks { get; set; }
        public virtual Portal.Shared.Core.Models.Code TypeCode { get; set; }
        /// <summary>
        /// Routes the base class's _EntityId to TimeSheetId.
        /// </summary>
        protected override int _EntityId
        {
            get => TimeSheetId;
            set => TimeSheetId = value;
        }
    }
}
