namespace Portal.Shared.Core.Models
{
    using Portal.Shared.Core.Enums;
    using Portal.Shared.Core.Interfaces;

    /// <summary>
    /// Code is one of the foundational objects. Codes are a simple way to store any data in the database. Many models use crucial values like <see cref="Code.CodeId"/>, <see cref="Code.Category"/> , and <see cref="Code.Data"/> to display and store values.
    /// </summary>
    public class Code : BaseEntity<System.Guid>
    {
        /// <summary>
        /// Code is keyed by Guid rather than int, so its EntityId is CodeId. Order is Int16, which
        /// limits it to -32768..32767.
        /// </summary>
        protected override System.Guid _EntityId
        {
            get { return this.CodeId; }
            set { this.CodeId = value; }
        }

        /// <summary>
        ///  A unique identifier for the code.
        /// </summary>
        public System.Guid CodeId { get; set; }

        /// <summary>
        ///  A <see cref="Code.Type"/> enumeration value that indicates the type of the code.
        /// </summary>
        public CodeType Type { get; set; }

        /// <summary>
        ///  The category for the code.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        ///  Title for the code.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Description for the code.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Available to store any HTML, JS, JSON, XML, CSV, etc. Supports full-text querying.
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// Integer value used to order the code.
        /// </summary>
        public System.Int16 Order { get; set; }

        /// <summary>
        /// Boolean value used to enable or disable the code.
        /// </summary>
        public bool Active { get; set; }
    }
}
