using Newtonsoft.Json;

namespace QuaraNo.Common.Uri;

/// <summary>
/// Query building and JSON fetching for the geo services; every request goes through HttpClient.
/// </summary>
public static class UriExtensions
{
    public static HttpClient HttpClient { get; set; } = new HttpClient();

    public static string AsUriQuery(this Dictionary<string, string> parameters)
    {
        return string.Join("&", parameters.Select(p => $"{System.Uri.EscapeDataString(p.Key)}={System.Uri.EscapeDataString(p.Value)}"));
    }

    public static System.Uri AppendQueryParameters(this System.Uri uri, Dictionary<string, string> parameters)
    {
        return new UriBuilder(uri) { Query = parameters.AsUriQuery() }.Uri;
    }

    public static T Get<T>(this System.Uri uri)
    {
        var json = HttpClient.GetStringAsync(uri).GetAwaiter().GetResult();
        return JsonConvert.DeserializeObject<T>(json);
    }
}
