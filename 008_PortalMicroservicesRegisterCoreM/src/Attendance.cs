/*
 * Records one day of an employee's attendance: actual and expected in and out times, the total
 * hours, whether the employee was present, the approval, and an optional source file.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Portal.Microservices.Register.Core.Models
{
    public class Attendance : Portal.Shared.Core.Models.BaseEntity
    {
        public int AttendanceId { get; set; }
        public string Data { get; set; }
        /// <summary>
        /// Duration is a Guid, not a length of time, so it holds no number of hours.
        /// </summary>
        public Guid Duration { get; set; }
        public DateTime InTime { get; set; }
        public DateTime OutTime { get; set; }
        public DateTime ExpectedInTime { get; set; }
        public DateTime ExpectedOutTime { get; set; }
        /// <summary>
        /// EarlyGo and LateIn are DateTime values, not TimeSpans. When unset, they default to
        /// DateTime.MinValue, as do the other non-nullable times.
        /// </summary>
        public DateTime EarlyGo { get; set; }
        public DateTime LateIn { get; set; }
        /// <summary>
        /// TotalHours is stored on its own and is not computed from InTime and OutTime in this
        /// class.
        /// </summary>
        public float TotalHours { get; set; }
        public DateTime Date { get; set; }
        public Boolean Present { get; set; }
        public Guid Approved { get; set; }
        public int ApprovedBy { get; set; } // Employee ID
        public string Remarks { get; set; }
        public Guid WorkLocation { get; set; }
        public int EmployeeId { get; set; }
        public int ReportingManager { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// FileDate is nullable, unlike the other dates, so a record without a file can leave it
        /// null.
        /// </summary>
        public DateTime? FileDate { get; set; }
        public virtual Portal.Shared.Core.Models.Code TypeCode { get; set; } // from code indicates Type
        /// <summary>
        /// Points the base class's _EntityId at AttendanceId.
        /// </summary>
        protected override int _EntityId
        {
            get => AttendanceId;
            set => AttendanceId = value;
        }
    }
}
