/*
 * Holds an optional latitude and longitude as nullable decimals, built from decimals, from
 * nullable doubles or by copying another coordinate. A point counts as empty until both parts have
 * values. IsEmpty is left out of data-contract serialization. CoordinateWithInfo adds country,
 * locality and continent text.
 */
using System.Runtime.Serialization;

namespace QuaraNo.Common.Geocode
{
    public class Coordinate : ISpatialCoordinate
    {
        public static readonly string JsonLongitute = "lon";
        public static readonly string JsonLatitude = "lat";

        public Coordinate()
        {

        }

        public Coordinate(decimal latitude, decimal longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public Coordinate(double? latitude, double? longitude)
        {
            // A null double stays null; otherwise the explicit cast to decimal throws
            // OverflowException for NaN, infinity or values beyond decimal's range.
            Latitude = latitude == null ? null : (decimal?)latitude;
            Longitude = longitude == null ? null : (decimal?)longitude;
        }

        public Coordinate(Coordinate c)
        {
            Latitude = c.Latitude;
            Longitude = c.Longitude;
        }

        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }

        public int? Multiplication { get; set; }

        [IgnoreDataMember]
        public bool IsEmpty
        {
            get
            {
                // True when either part is missing, so a point with only a latitude is still
                // empty.
                return !Latitude.HasValue || !Longitude.HasValue;
            }
        }

        public void Clear()
        {
            // Sets both parts to zero, not null, so IsEmpty is false afterwards.
            Longitude = 0;
            Latitude = 0;
        }

        public Coordinate Clone()
        {
            // The copy constructor carries over only Latitude and Longitude; Multiplication is
            // null on the clone.
            return new Coordinate(this);
        }
    }

    public class CoordinateWithInfo : Coordinate
    {
        public string Country { get; set; }
        public string Locality { get; set; }
        public string Continent { get; set; }
    }
}
