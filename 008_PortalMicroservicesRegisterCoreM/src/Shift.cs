/*
 * Assigns a shift to an employee for a date, with start and end times, a project, a work location,
 * an approval and an optional source file.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Portal.Microservices.Register.Core.Models
{
    public class Shift : Portal.Shared.Core.Models.BaseEntity
    {
        public int ShiftId { get; set; }
        public string Data { get; set; }
        /// <summary>
        /// ShiftType and ProjectCode are Guids, so neither carries a number directly.
        /// </summary>
        public Guid ShiftType { get; set; }
        public Guid Approved { get; set; }
        /// <summary>
        /// StartTime and EndTime are full DateTime values, so each carries a date as well as a
        /// time.
        /// </summary>
        public DateTime StartTime { get; set; }
        public int ApprovedBy { get; set; }
        public DateTime EndTime { get; set; }
        public Guid ProjectCode { get; set; }
        public Guid WorkLocation { get; set; }
        public int ReportingManager { get; set; }
        public int EmployeeId { get; set; }
        public virtual Portal.Shared.Core.Models.Code TypeCode { get; set; }
        /// <summary>
        /// Date is separate from StartTime and EndTime, and nothing here keeps the three
        /// consistent.
        /// </summary>
        public DateTime Date { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// FileDate is nullable so that a shift without a file can leave it null.
        /// </summary>
        public DateTime? FileDate { get; set; }
        /// <summary>
        /// Routes the base class's _EntityId to ShiftId.
        /// </summary>
        protected override int _EntityId
        {
            get => ShiftId;
            set => ShiftId = value;
        }
    }
}
