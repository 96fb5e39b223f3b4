/*
 * Asks the Google Distance Matrix API for the distance between two text locations and turns it
 * into a TravelIndication. Only the LocationQuery overload of QueryRoute sends a request; the
 * other two methods throw NotImplementedException. ApiKey must be set first.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using QuaraNo.Common.Uri;

namespace QuaraNo.Common.Geocode
{
    public class GoogleDistanceService : IGeoService
    {
        public virtual string ApiKey { get; set; }

        public virtual CoordinateWithInfo QueryLocation(LocationQuery query)
        {
            throw new NotImplementedException();
        }

        public virtual TravelIndication QueryRoute(Coordinate from, Coordinate destination)
        {
            throw new NotImplementedException();
        }

        public virtual TravelIndication QueryRoute(LocationQuery from, LocationQuery destination)
        {
            var url = "https://maps.googleapis.com/maps/api/distancematrix/json";
            var parameters = new Dictionary<string, string>();
            // A missing key throws before any request is built.
            parameters.Add("key", ApiKey ?? throw new Exception("Api Key is missing"));
            parameters.Add("origins", from.Value);
            parameters.Add("destinations", destination.Value);
            // Asks for Dutch text and metric units.
            parameters.Add("language", "nl");
            parameters.Add("units", "metric");
            parameters.Add("traffic_model", "optimistic");
            parameters.Add("departure_time", "now");
            var res = new System.Uri(url+"?"+parameters.AsUriQuery()).Get<dynamic>();
            // Reads only the first row's first element; a null anywhere along the chain yields
            // null.
            decimal? dist = res?.Rows?[0]?.Elements?[0]?.Distance;
            if (dist == null)
                return null;
            // The distance is taken as meters.
            return TravelIndication.FromMeter(dist.Value);
        }
    }
}
