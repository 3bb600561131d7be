namespace Portal.Shared.Core.Models
{
    using Portal.Shared.Core.Interfaces;
    using System;

    public abstract class Educations : Educations<int>
    {
    }

    public abstract class Educations<TKey> : BaseEntity<TKey>
            , IEducation<TKey>
        where TKey : IEquatable<TKey>
    {
        protected override TKey _EntityId
        {
            get { return this.EducationId; }
            set { this.EducationId = value; }
        }

        public TKey EducationId { get; set; }

        /// <summary>
        ///  A unique identifier obtained from <see cref="Code.CodeId"/> for the type of education.
        /// </summary>
        public Guid TypeCodeId { get; set; }

        /// <summary>
        /// The year is held as a string, so no numeric range or format is applied.
        /// </summary>
        public string YearOfPassing { get; set; }

        public string Board { get; set; }

        public string Institute { get; set; }

        /// <summary>
        /// Score is a plain decimal; no scale or range is applied here.
        /// </summary>
        public decimal Score { get; set; }

        /// <summary>
        /// Stream can be Science
        /// -PCM
        /// -PCB
        /// Commerce
        /// Arts
        /// </summary>
        public string Stream { get; set; }

        public virtual Code TypeCode { get; set; }
    }
}
