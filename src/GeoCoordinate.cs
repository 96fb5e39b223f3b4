namespace QuaraNo.Common.Geocode
{
    /// <summary>
    /// Holds only optional latitude and longitude, with no JSON name constants or place details.
    /// </summary>
    public class GeoCoordinate
    {
        /// <summary>
        /// Example: 53.360344 for Friesland, Netherlands
        /// </summary>
        public decimal? Latitude { get; set; }

        /// <summary>
        /// Example: 5.900081 for Friesland, Netherlands
        /// </summary>
        public decimal? Longitude { get; set; }
    }
}
