/*
 * Contract for resolving a text query into a single geographic coordinate.
 */
namespace QuaraNo.Common.Geocode
{
    public interface IGeocodeService
    {
        public GeoCoordinate GetLocation(string query);
    }
}
