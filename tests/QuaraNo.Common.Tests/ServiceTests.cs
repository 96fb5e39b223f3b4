using GeoApiStub;
using Microsoft.Extensions.Configuration;
using QuaraNo.Common.Geocode;
using QuaraNo.Common.Geocode.Nominatim;
using QuaraNo.Common.Uri;
using Xunit;

namespace QuaraNo.Common.Tests;

public class ServiceTests
{
    public ServiceTests()
    {
        UriExtensions.HttpClient = new HttpClient(new GeoApiStubHandler());
    }

    internal static OpenRouteGeoService OpenRoute(string apiKey) =>
        new(new OpenRouteGeoSettings(new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { { "OpenRoute:apikey", apiKey } })
            .Build()));

    private static LocationQuery Query(string value) => new() { Value = value };

    [Fact]
    public void HereFindsPlacesAndRoutes()
    {
        var here = new HereDotComGeoServiceV2 { ApiKey = "key" };

        var place = here.QueryLocation(Query("Utrecht"));
        Assert.Equal(52.0907m, place.Latitude);
        Assert.Equal(5.1214m, place.Longitude);
        Assert.Equal("NLD", place.Country);

        Assert.Null(here.QueryLocation(Query("Atlantis")));

        var route = here.QueryRoute(Query("Amsterdam"), Query("Utrecht"));
        Assert.InRange(route.GetValueAsKilometer().Value, 34m, 36m);
        Assert.InRange(route.TimeToDestination.Value, 34F, 36F);

        Assert.Null(here.QueryRoute(Query("Amsterdam"), Query("Atlantis")));
    }

    [Fact]
    public void OpenRouteTakesOnlyDutchPlacesAndRoutes()
    {
        var openRoute = OpenRoute("key");

        var place = openRoute.QueryLocation(Query("Rotterdam"));
        Assert.Equal(51.9225m, place.Latitude);
        Assert.Equal(4.4792m, place.Longitude);
        Assert.Equal("NLD", place.Country);
        Assert.Equal("Rotterdam", place.Locality);
        Assert.Equal("Europe", place.Continent);

        Assert.Null(openRoute.QueryLocation(Query("Albany")));

        var route = openRoute.QueryRoute(Query("Amsterdam"), Query("Utrecht"));
        Assert.InRange(route.GetValueAsMeter().Value, 34000m, 36000m);
        Assert.InRange(route.TimeToDestination.Value, 34F, 36F);

        Assert.Null(openRoute.QueryRoute(Query("Amsterdam"), Query("Albany")));
    }

    [Fact]
    public void GoogleMeasuresTheDistanceBetweenKnownPlaces()
    {
        var google = new GoogleDistanceService { ApiKey = "key" };

        Assert.InRange(google.QueryRoute(Query("Amsterdam"), Query("Utrecht")).GetValueAsKilometer().Value, 34m, 36m);
        Assert.Null(google.QueryRoute(Query("Amsterdam"), Query("Atlantis")));
    }

    [Fact]
    public void NominatimFindsPlacesByTextAndPostalCode()
    {
        var nominatim = new OSMNominatimGeocodeService();

        var byText = nominatim.GetLocation("Zwolle");
        Assert.Equal(52.5168, (double)byText.Latitude.Value, 4);
        Assert.Equal(6.0830, (double)byText.Longitude.Value, 4);

        var byPostalCode = nominatim.GetLocationByPostalcode("3511 AB", "NLD");
        Assert.Equal(52.0907, (double)byPostalCode.Latitude.Value, 4);

        Assert.Null(nominatim.GetLocation("Atlantis"));
    }

    [Fact]
    public void AMissingApiKeyStopsEveryKeyedService()
    {
        void AssertKeyMissing(Action call) =>
            Assert.Equal("Api key is missing", Assert.Throws<Exception>(call).Message, ignoreCase: true);

        AssertKeyMissing(() => new HereDotComGeoServiceV2().QueryLocation(Query("Utrecht")));
        AssertKeyMissing(() => OpenRoute(null).QueryLocation(Query("Utrecht")));
        AssertKeyMissing(() => new GoogleDistanceService().QueryRoute(Query("Amsterdam"), Query("Utrecht")));
    }
}
