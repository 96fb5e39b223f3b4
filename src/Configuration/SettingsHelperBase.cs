using System.Reflection;
using Microsoft.Extensions.Configuration;

namespace QuaraNo.Common.Configuration;

/// <summary>
/// Fills each property marked [ConfigurationSetting("key")] from "section:key" of the configuration.
/// </summary>
public abstract class SettingsHelperBase
{
    protected SettingsHelperBase(string section, IConfiguration configuration)
    {
        var settings = configuration.GetSection(section);
        foreach (var property in GetType().GetProperties())
        {
            var setting = property.GetCustomAttribute<ConfigurationSettingAttribute>();
            if (setting != null)
            {
                property.SetValue(this, settings[setting.Key]);
            }
        }
    }
}
