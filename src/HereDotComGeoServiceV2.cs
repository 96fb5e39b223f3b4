/*
 * Looks up a location's coordinates and a car route between two points through the HERE geocode
 * and routing web services, overriding the base geocode service. Both methods build a
 * query-parameter dictionary that carries the API key from the base class and issue a GET through
 * the Uri extensions. Each then walks the response step by step and returns null as soon as an
 * expected piece is missing.
 */
using System.Globalization;
using QuaraNo.Common.Uri;

namespace QuaraNo.Common.Geocode;

public class HereDotComGeoServiceV2 : HereDotComGeoService
{
    public override CoordinateWithInfo QueryLocation(LocationQuery query)
    {
        const string uri = "https://geocode.search.hereapi.com/v1/geocode";
        
        // Building this dictionary throws if no API key is set. The country is appended to the
        // query text and defaults to NLD when the query gives none, so "Main St 1" becomes "Main
        // St 1,NLD".
        var parameters = new Dictionary<string, string>
        {
            { "apiKey", ApiKey ?? throw new Exception("Api key is missing") },
            { "q", $"{query.Value},{query.Country ?? "NLD"}" },
        };

        // The response is typed as dynamic, so members such as items, position and address are
        // resolved at runtime.
        dynamic? response = new System.Uri(uri).AppendQueryParameters(parameters).Get<dynamic?>();
        if (response is null)
        {
            return null;
        }

        var result = response?.items;
        
        if(result is null || result.Count == 0)
        {
            return null;
        }

        // Only the first item is used and any further candidates are ignored.
        var match = result[0];

        if (match is null)
        {
            return null;
        }

        var position = match.position;

        if (position is null)
        {
            return null;
        }

        var address = match.address;
        
        return new CoordinateWithInfo
               {
                   Latitude  = position.lat,
                   Longitude = position.lng,
                   Country   = address?.countryCode,
               };
    }
    
    
    public override TravelIndication? QueryRoute(Coordinate from, Coordinate destination)
    {
        const string uri = "https://router.hereapi.com/v8/routes";
        
        // Coordinates are formatted with the invariant culture so the decimal separator is always
        // a dot, as in "52.1,4.3", whatever the machine's locale.
        var parameters = new Dictionary<string, string>
        {
            { "apiKey", ApiKey ?? throw new Exception("Api key is missing") },
            { "origin", string.Format(CultureInfo.InvariantCulture, "{0},{1}", from.Latitude,         from.Longitude) },
            { "destination", string.Format(CultureInfo.InvariantCulture, "{0},{1}", destination.Latitude, destination.Longitude) },
            { "transportMode", "car" },
            { "routingMode", "fast" },
            { "units", "metric" },
            { "return", "typicalDuration,summary" }
        };

        var response = new System.Uri(uri)
                      .AppendQueryParameters(parameters)
                      .Get<HereDotComRouteApiResult>();

        if (response is null)
        {
            return null;
        }
        
        Routes[]? routes = response.routes;
        if (routes is null || !routes.Any())
        {
            return null;
        }

        Routes? route    = routes.FirstOrDefault();
        if (route == null)
        {
            return null;
        }

        Sections[]? sections = route.sections;
        if (sections is null || !sections.Any())
        {
            return null;
        }

        Sections? section = sections.FirstOrDefault();
        if(section == null)
        {
            return null;
        }

        Summary? summary = section.summary;
        if(summary == null)
        {
            return null;
        }

        // The length is passed through as is, and baseDuration is divided by 60 as a float, so 900
        // becomes 15.0.
        return TravelIndication.FromMeter(summary.length, summary.baseDuration / 60F);
    }
}
