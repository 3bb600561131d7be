/*
 * Holds one key-performance row of an appraisal, with its weightage, the appraisee's and
 * appraiser's scores, and the appraiser's remarks, tied to an employee and an evaluation detail by
 * integer ids.
 */
using Portal.Shared.Core.Models;
using System;

namespace Portal.Microservices.Evaluation.Core.Models
{
    public class EvaluationComments : BaseEntity
    {
        public int EvaluationCommentsId { get; set; }
        public int EmployeeId { get; set; }
        public int EvaluationDetailId { get; set; }
        public Guid KPPCategory { get; set; }
        public string KeyPerformance { get; set; }
        public string Weightage { get; set; }
        /// <summary>
        /// Scores and weightage are stored as text, so nothing here checks that they are numeric.
        /// </summary>
        public string AppraiseeScore { get; set; }
        public string AppraiserWeightage { get; set; }
        public string AppraiserScore { get; set; }
        public string AppraiserComments { get; set; }
        public virtual Code TypeCode { get;set;}

        /// <summary>
        /// Maps the base entity id onto EvaluationCommentsId, so both name one value.
        /// </summary>
        protected override int _EntityId 
        { 
            get=> EvaluationCommentsId;
            set=> EvaluationCommentsId = value;
        }
    }
}
