using Newtonsoft.Json;
using QuaraNo.Common.Geocode;
using Xunit;

namespace QuaraNo.Common.Tests;

public class ModelTests
{
    [Fact]
    public void OpenRouteSettingsReadTheApiKeyFromItsSection()
    {
        Assert.Equal("key-1", ServiceTests.OpenRoute("key-1").Settings.ApiKey);
    }

    [Fact]
    public void TravelIndicationConvertsBetweenUnits()
    {
        var kilometers = TravelIndication.FromKilometer(2.5m, 30F);
        Assert.Equal(2500m, kilometers.GetValueAsMeter());
        Assert.Equal(30F, kilometers.TimeToDestination);

        Assert.Equal(0.75m, TravelIndication.FromMeter(750m).GetValueAsKilometer());

        Assert.Null(new TravelIndication().GetValueAsMeter());
        Assert.Null(new TravelIndication().GetValueAsKilometer());
    }

    [Fact]
    public void CoordinateIsEmptyOnlyWhenAPartIsMissing()
    {
        Assert.True(new Coordinate(52.1, null).IsEmpty);
        Assert.True(new Coordinate { Longitude = 5.3m }.IsEmpty);
        Assert.False(new Coordinate(0m, 0m).IsEmpty);

        var cleared = new Coordinate();
        cleared.Clear();
        Assert.False(cleared.IsEmpty);

        var clone = new Coordinate(52.1m, 5.3m).Clone();
        Assert.Equal(52.1m, clone.Latitude);
        Assert.Equal(5.3m, clone.Longitude);
    }

    [Fact]
    public void LocationQuerySerializesUnderShortKeys()
    {
        var json = JsonConvert.SerializeObject(new LocationQuery { Value = "Utrecht", Country = "NLD" });
        Assert.Equal("{\"s\":\"Utrecht\",\"c\":\"NLD\"}", json);

        var query = JsonConvert.DeserializeObject<LocationQuery>(json);
        Assert.Equal("Utrecht", query.Value);
        Assert.Equal("NLD", query.Country);
    }
}
