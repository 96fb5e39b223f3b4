/*
 * Shape for any object carrying an optional latitude and longitude as decimals.
 */
namespace QuaraNo.Common.Geocode;

public interface ISpatialCoordinate
{
    decimal? Latitude { get; set; }
    decimal? Longitude { get; set; }
}
