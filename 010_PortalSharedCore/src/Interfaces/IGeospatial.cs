namespace Portal.Shared.Core.Interfaces
{
    /// <summary>
    /// Identifies a Portal Address or other geospatial object
    /// </summary>
    public interface IGeospatial
    {
        /// <summary>
        /// Both values are required here, unlike the nullable pair in IAddress.
        /// </summary>
        decimal Latitude { get; set; }
        decimal Longitude { get; set; }
    }
}
