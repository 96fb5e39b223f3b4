/*
 * Holds a place's search text and country under the short JSON keys "s" and "c".
 */
using Newtonsoft.Json;

namespace QuaraNo.Common.Geocode
{
	public class LocationQuery
	{
		[JsonProperty("s")]
		public string Value { get; set; }
		[JsonProperty("c")]
		public string Country { get; set; }
	}
}
