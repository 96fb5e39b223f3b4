/*
 * Plain data classes nest a route result as routes, each split into sections, and each section
 * holds a summary, departure and arrival places and a transport mode. The properties carry no JSON
 * attributes, so their lowercase names are what must match the keys.
 */
namespace QuaraNo.Common.Geocode
{
	public class HereDotComRouteApiResult
	{
		public Routes[] routes { get; set; }
	}

	public class Routes
	{
		public string id { get; set; }
		public Sections[] sections { get; set; }
	}

	public class Sections
	{
		public Summary summary { get; set; }
		public Departure departure { get; set; }
		public Arrival arrival { get; set; }
		public Transport transport { get; set; }
	}

	public class Summary
	{
		public int length { get; set; }
		public int baseDuration { get; set; }
	}

	public class Departure
	{
		/// <summary>
		/// The time stays a string, and nothing here parses it.
		/// </summary>
		public string time { get; set; }
		public Place place { get; set; }
	}

	public class Place
	{
		public string type { get; set; }
		public Location location { get; set; }
		public OriginalLocation originalLocation { get; set; }
	}

	public class Location
	{
		public double lat { get; set; }
		public double lng { get; set; }
	}

	public class OriginalLocation
	{
		public double lat { get; set; }
		public double lng { get; set; }
	}

	public class Arrival
	{
		public string time { get; set; }
		/// <summary>
		/// Arrival uses Place1, Location1 and OriginalLocation1, which repeat the departure types
		/// field for field.
		/// </summary>
		public Place1 place { get; set; }
	}

	public class Place1
	{
		public string type { get; set; }
		public Location1 location { get; set; }
		public OriginalLocation1 originalLocation { get; set; }
	}

	public class Location1
	{
		public double lat { get; set; }
		public double lng { get; set; }
	}

	public class OriginalLocation1
	{
		public double lat { get; set; }
		public double lng { get; set; }
	}

	public class Transport
	{
		public string mode { get; set; }
	}

}
