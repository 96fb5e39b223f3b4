// Example start: looks places up and measures routes with the library's services.
using GeoApiStub;
using Microsoft.Extensions.Configuration;
using QuaraNo.Common.Geocode;
using QuaraNo.Common.Geocode.Nominatim;
using QuaraNo.Common.Uri;

// The in-process stand-in of stubs/GeoApiStub answers for the remote services; leave this line out
// to reach the real ones.
UriExtensions.HttpClient = new HttpClient(new GeoApiStubHandler());

var configuration = new ConfigurationBuilder().AddEnvironmentVariables().Build();

if (args[0] == "nominatim" || args[0] == "postalcode")
{
    var nominatim = new OSMNominatimGeocodeService();
    var found = args[0] == "nominatim"
        ? nominatim.GetLocation(args[1])
        : nominatim.GetLocationByPostalcode(args[1], args[2]);
    Console.WriteLine(found == null ? "not found" : $"{found.Latitude}, {found.Longitude}");
    return;
}

IGeoService service = args[0] switch
{
    "here" => new HereDotComGeoServiceV2 { ApiKey = configuration["Here:apikey"] },
    "openroute" => new OpenRouteGeoService(new OpenRouteGeoSettings(configuration)),
    "google" => new GoogleDistanceService { ApiKey = configuration["Google:apikey"] },
    _ => throw new ArgumentException($"Unknown service: {args[0]}"),
};

if (args.Length == 2)
{
    var place = service.QueryLocation(new LocationQuery { Value = args[1] });
    Console.WriteLine(place == null
        ? "not found"
        : string.Join(" ", $"{place.Latitude}, {place.Longitude}", place.Country, place.Locality, place.Continent).Trim());
}
else
{
    var route = service.QueryRoute(new LocationQuery { Value = args[1] }, new LocationQuery { Value = args[2] });
    Console.WriteLine(route == null
        ? "no route"
        : $"{route.GetValueAsKilometer()} km" + (route.TimeToDestination == null ? "" : $", {route.TimeToDestination} minutes"));
}
