namespace Portal.Shared.Core.Models
{
    using Portal.Shared.Core.Enums;
    using Portal.Shared.Core.Interfaces;

    /// <summary>
    /// An object that contains a ObjectState.
    /// </summary>
    public abstract class BaseObject : IStateful
    {
        /// <summary>
        /// Starts at the enum's zero value until a caller sets it.
        /// </summary>
        public ObjectState ObjectState { get; set; }
    }
}
