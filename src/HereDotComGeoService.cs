using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuaraNo.Common.Configuration;
using QuaraNo.Common.Uri;

namespace QuaraNo.Common.Geocode
{
	/// <summary>
	/// Abstract base class for resolving locations & routes using Here.com.
	/// </summary>
	public abstract partial class HereDotComGeoService : IGeoService
	{
		public virtual string APPID { get; set; }
		public virtual string ApiKey { get; set; }

		public abstract CoordinateWithInfo QueryLocation(LocationQuery query);

		public abstract TravelIndication QueryRoute(Coordinate from, Coordinate destination);

		public virtual TravelIndication QueryRoute(LocationQuery from, LocationQuery destination)
		{
			var fromloc = QueryLocation(from);
			var toloc = QueryLocation(destination);
			if (fromloc == null || toloc == null)
				return null;

			// Both places are resolved before routing, so a failed lookup of either gives no
			// route.
			return QueryRoute(fromloc, toloc);
		}
	}
}
