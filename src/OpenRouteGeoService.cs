/*
 * Geocodes free-text place queries and computes driving routes through the OpenRouteService HTTP
 * API, reading each JSON reply as a dynamic object. The place-pair route overload geocodes both
 * endpoints with QueryLocation, then hands the coordinates to the coordinate overload. Every
 * request carries the API key from Settings, and a missing key throws before any request goes out.
 * A missing reply, feature list or required field yields null rather than an error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using QuaraNo.Common.Uri;

namespace QuaraNo.Common.Geocode;

public class OpenRouteGeoService: IGeoService
{
    public readonly OpenRouteGeoSettings Settings;
    
    public OpenRouteGeoService(OpenRouteGeoSettings settings)
    {
        this.Settings = settings;
    }

    public virtual CoordinateWithInfo? QueryLocation(LocationQuery query)
    {

        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // Throws when either Settings or its ApiKey is null; the country filter below is sent only
        // when non-empty.
        parameters.Add("api_key", Settings?.ApiKey ?? throw new Exception("Api key is missing"));	
        parameters.Add("text", query.Value);
        if(!string.IsNullOrEmpty(query.Country))
            parameters.Add("boundary.country", query.Country);
        
        var response = new System.Uri("https://api.openrouteservice.org/geocode/search").AppendQueryParameters(parameters).Get<dynamic>();
        if (response == null)
            return null;

        var features = response?.features;
        if (features == null || features.Count == 0)
            return null;

        // Only features whose country_a equals "NLD" are accepted, and the first such match wins;
        // if none matches, the method returns null.
        foreach (var item in features)
        {
            if (item.properties.country_a != "NLD")
            {
                continue;
            }

            var properties = item.properties;
            var geometry = item.geometry;

            // GeoJSON orders a point as [longitude, latitude], hence index 1 for latitude.
            return new CoordinateWithInfo
            {
                Latitude = geometry.coordinates[1], Longitude = geometry.coordinates[0],
                Continent = properties?.continent, Country = properties?.country_a, Locality = properties?.locality,
            };
        }

        return null;
    }

    public virtual TravelIndication? QueryRoute(LocationQuery from, LocationQuery destination)
    {
        var fromlocation = QueryLocation(from);
        // Both endpoints are geocoded, even when the first lookup has already failed.
        var destinationlocation = QueryLocation(destination);
        if (fromlocation == null || destinationlocation == null)
            return null;

        return QueryRoute(fromlocation, destinationlocation);
    }

    public virtual TravelIndication? QueryRoute(Coordinate from, Coordinate to)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("api_key", Settings?.ApiKey ?? throw new Exception("Api key is missing"));	
        // Longitude comes first, and invariant culture keeps the decimal point, so latitude 52.1 and
        // longitude 5.3 give "5.3,52.1". A comma decimal would break the comma-separated pair.
        parameters.Add("start", string.Format(CultureInfo.InvariantCulture, "{0},{1}", from.Longitude, from.Latitude));
        parameters.Add("end", string.Format(CultureInfo.InvariantCulture, "{0},{1}", to.Longitude, to.Latitude));
        
        var response = new System.Uri("https://api.openrouteservice.org/v2/directions/driving-car").AppendQueryParameters(parameters).Get<dynamic>();

        if (response == null)
            return null;

        var features = response.features;
        if (features == null || features.Count == 0)
            return null;

        // Only the first route's summary is read.
        var summary = features[0].properties?.summary;

        if (summary == null)
            return null;

        // Distance is taken as meters, while duration may be absent and is passed as a nullable
        // float.
        return TravelIndication.FromMeter((decimal)summary.distance, (float?)summary.duration);
    }
}
