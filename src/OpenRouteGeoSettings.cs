/*
 * Holds the OpenRoute API key, filled by the settings base using the name OpenRoute and the
 * setting key apikey.
 */
using QuaraNo.Common.Configuration;
using Microsoft.Extensions.Configuration;

namespace QuaraNo.Common.Geocode;

public class OpenRouteGeoSettings : SettingsHelperBase
{
    public OpenRouteGeoSettings(IConfiguration configuration)
        : base("OpenRoute", configuration)
    { }

    [ConfigurationSetting("apikey")]
    public string ApiKey { get; set; }
}
