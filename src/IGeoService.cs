/*
 * Contract for looking up a located place and for getting travel indications between two places or
 * two coordinates.
 */
namespace QuaraNo.Common.Geocode;

public interface IGeoService
{
    public CoordinateWithInfo QueryLocation(LocationQuery query);

    public TravelIndication QueryRoute(LocationQuery from, LocationQuery destination);
    public TravelIndication QueryRoute(Coordinate from, Coordinate destination);
}
