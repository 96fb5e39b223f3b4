/*
 * Lists the units a travel distance can be stored in.
 */
namespace QuaraNo.Common.Geocode
{
    public enum DistanceUnit
    {
        Kilometers,
        Meters
    }
}
