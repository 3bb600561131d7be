/*
 * Records a request to swap a shift: the shift, the other person, the swap date and target date, a
 * number of days, reasons, and approval.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Portal.Microservices.Register.Core.Models
{
    public class ShiftSwap : Portal.Shared.Core.Models.BaseEntity
    {
        public int ShiftSwapId { get; set; }
        public string Data { get; set; }
        public Guid ProjectCode { get; set; }
        /// <summary>
        /// SwapId, ShiftSwapPerson and ShiftId are plain ints with no navigation properties, so the
        /// related records must be loaded separately.
        /// </summary>
        public int SwapId { get; set; }
        public int ShiftSwapPerson { get; set; }
        public string Remarks { get; set; }
        public int ApprovedBy { get; set; }
        public Guid Approved { get; set; }
        public Guid WorkLocation { get; set; }
        public int ReportingManager { get; set; }
        public int EmployeeId { get; set; }
        public int ShiftId { get; set; }
        public virtual Portal.Shared.Core.Models.Code TypeCode { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// SwapTo and Date are both DateTime values, and they are not checked against each other
        /// here.
        /// </summary>
        public DateTime SwapTo { get; set; }
        /// <summary>
        /// Days is a float, so fractional days fit.
        /// </summary>
        public float Days { get; set; }
        public string Reason { get; set; }
        /// <summary>
        /// Maps the base class's _EntityId to ShiftSwapId.
        /// </summary>
        protected override int _EntityId
        {
            get => ShiftSwapId;
            set => ShiftSwapId = value;
        }
    }
}
