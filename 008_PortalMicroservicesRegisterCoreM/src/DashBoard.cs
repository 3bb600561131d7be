/*
 * Gathers an employee's yearly leave figures for one type and work location, and links to that
 * employee's related records through nine list properties. The figures and the lists are
 * independent settable properties.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Portal.Microservices.Register.Core.Models
{
    public class DashBoard : Portal.Shared.Core.Models.BaseEntity
    {
        public int DashBoardId { get; set; }
        public string Data { get; set; }
        public Guid Type { get; set; }
        /// <summary>
        /// Entitlement, CarryForward, Adjustments, Taken and Balance are separate floats. Balance
        /// is stored as given, not computed in this class.
        /// </summary>
        public float Entitlement { get; set; }
        public float CarryForward { get; set; }
        public float Adjustments { get; set; }
        public float Taken { get; set; }
        public float Balance { get; set; }
        public Guid WorkLocation { get; set; } // from code type WORK_LOCATION
        public int ReportingManager { get; set; } // from Employee Records
        public int EmployeeId { get; set; } // from Employee Records
        public int Year { get; set; }
        public virtual Portal.Shared.Core.Models.Code TypeCode { get; set; } // from code indicates Type
        /// <summary>
        /// None of these lists has an initializer, so each is null until assigned. Callers must
        /// check for null before enumerating.
        /// </summary>
        public virtual List<Leaves> Leaves { get; set; }

        /// <summary>
        /// CompOff is singular here, while CarryForwards further down is plural, so the names do
        /// not follow one pattern.
        /// </summary>
        public virtual List<CompOff> CompOff { get; set; }

        public virtual List<ShiftSwap> ShiftSwap { get; set; }     

        public virtual List<Shift> Shift { get; set; }

        public virtual List<EarnedLeave> EarnedLeave { get; set; }

        public virtual List<Adjustment> Adjustment { get; set; }      

        public virtual List<Attendance> Attendance { get; set; }

        public virtual List<TimeSheets> TimeSheets { get; set; }

        public virtual List<CarryForward> CarryForwards { get; set; }

        /// <summary>
        /// Routes the base class's _EntityId to DashBoardId.
        /// </summary>
        protected override int _EntityId
        {
            get => DashBoardId;
            set => DashBoardId = value;
        }

    }
}
