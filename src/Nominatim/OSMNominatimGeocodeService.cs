/*
 * Resolves a free-text query, or a postal code plus country, into a coordinate by searching the
 * OpenStreetMap Nominatim service. Both public lookups build a parameter map that asks for JSON
 * and pass it to Query. Query turns the map into the search URI and reads the response as a list
 * of location models. It keeps only the first result's latitude and longitude. The location model
 * mirrors the fields of one search result, including a nested geometry part.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using QuaraNo.Common.Uri;

namespace QuaraNo.Common.Geocode.Nominatim;

public class OSMNominatimGeocodeService : IGeocodeService
{
    public virtual GeoCoordinate GetLocation(string query)
    {
        var attributes = new Dictionary<string, string>()
                         {
                             { "format", "json" },
                             { "q", query }
                         };
        return Query(attributes);
    }

    /// <summary>
    /// Sends the same request as GetLocation but with structured postalcode and country parameters
    /// in place of the free-text q.
    /// </summary>
    public virtual GeoCoordinate GetLocationByPostalcode(string postalcode, string countryCode)
    {
        var attributes = new Dictionary<string, string>()
                         {
                             { "format", "json" },
                             { "postalcode", postalcode },
                             { "country", countryCode }
                         };
        return Query(attributes);
    }

    /// <summary>
    /// Returns null when the response is null or empty, or when the first entry lacks either
    /// coordinate; later entries are never consulted, even if they hold coordinates.
    /// </summary>
    protected virtual GeoCoordinate Query(Dictionary<string, string> parameters)
    {
        var resource = new UriBuilder("https://nominatim.openstreetmap.org/search")
                       {
                           Query = parameters.AsUriQuery()
                       };
        var geoResult = resource.Uri.Get<List<OSMNominatimLocationModel>>();

        if (geoResult == null || geoResult.Count == 0)
        {
            return null;
        }

        // Only the first entry, in the order the response lists them, becomes the result.
        var geoLocation = geoResult.First();

        if (!geoLocation.Latitude.HasValue
            || !geoLocation.Longitude.HasValue)
        {
            return null;
        }


        // Latitude and longitude were parsed as float and are then widened to decimal, so the
        // result holds no more than float precision.
        return new GeoCoordinate()
               {
                   Latitude = (decimal?)geoLocation.Latitude.Value,
                   Longitude = (decimal?)geoLocation.Longitude.Value
               };
    }
}

public class OSMNominatimLocationModel
{
    [JsonProperty("boundingbox")]
    public List<float> BoundingBox { get; set; }

    [JsonProperty("class")]
    public string Class { get; set; }

    [JsonProperty("display_name")]
    public string DisplayName { get; set; }

    [JsonProperty("geojson")]
    public Geo GeoJson { get; set; }

    [JsonProperty("importance")]
    public float? Importance { get; set; }

    [JsonProperty("lat")]
    public float? Latitude { get; set; }

    [JsonProperty("lon")]
    public float? Longitude { get; set; }

    [JsonProperty("license")]
    public string License { get; set; }

    [JsonProperty("osm_id")]
    public ulong? OsmId { get; set; }

    [JsonProperty("osm_type")]
    public string OsmType { get; set; }

    [JsonProperty("place_id")]
    public ulong? PlaceId { get; set; }

    [JsonProperty("type")]
    public string Type { get; set; }

    public class Geo
    {
        [JsonProperty("coordinates")]
        public List<float> Coordinates { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
