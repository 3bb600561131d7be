/*
 * Holds one employee's performance evaluation: the appraisee, appraiser, additional appraiser and
 * reviewer, the review period and dates, the status, the rating and the overall comments, plus a
 * list of EvaluationComments rows. Several fields are Guid values paired with a virtual Code
 * property, such as Rating with RatingTypeCode. EvaluationComments rows carry an
 * EvaluationDetailId field matching this entity's id.
 */
using Portal.Shared.Core.Models;
using System;
using System.Collections.Generic;

namespace Portal.Microservices.Evaluation.Core.Models
{
    public class EvaluationDetails : BaseEntity
    {
        public int EvaluationDetailId { get; set; }
        public string ApraiseeName { get; set; }
        public int EmployeeId { get; set; }
        public string AppraiserName { get; set; }
        public int AppraiserId { get; set; }
        public string AdditionalApraiserName { get; set; }
        public int AdditionalApraiserId { get; set; }
        public string ReviewerName { get; set; }
        /// <summary>
        /// ReviewerId is text, unlike the integer appraiser ids, so comparing it with them needs a
        /// conversion.
        /// </summary>
        public string ReviewerId { get; set; }
        public DateTime ActivationDate { get; set; }
        public string ReviewPeriod { get; set; }
        public Guid PerformanceReviewstatus { get; set; }
        public Guid ReviewType { get; set; }
        public DateTime DateOfJoining { get; set; }
        public Guid Location { get; set; }
        public Guid Designation { get; set; }
        public float TotalExperience { get; set; }
        public DateTime LastPromotionDate { get; set; }
        public bool Submitted { get; set; }
        public Guid ManagerReviewStatus { get; set; }
        public Guid Rating { get; set; }
        public string AppraiseeOverAllComments { get;set;}
        public string AppraiserOverAllComments { get; set; }
        /// <summary>
        /// Each Code property here pairs with the same-named Guid field above.
        /// </summary>
        public virtual Code RatingTypeCode { get; set; }
        public virtual Code ManagerReviewStatusTypeCode { get; set; }
        public virtual Code DesignationTypeCode { get; set; }

        public virtual Code ReviewTypeTypeCode { get; set; }
        public virtual Code LocationTypeCode { get; set; }
        public string GoalSet { get; set; }

        public virtual Code PerformanceReviewstatusTypeCode { get; set; }

        public virtual List<EvaluationComments> EvaluationComments { get; set; }
        /// <summary>
        /// Maps the base entity id onto EvaluationDetailId, so both name one value.
        /// </summary>
        protected override int _EntityId
        {
            get => EvaluationDetailId;
            set => EvaluationDetailId = value;
        }
    }
}
