namespace QuaraNo.Common.Configuration;

/// <summary>
/// Names the key, within the section of its SettingsHelperBase, that fills the property.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class ConfigurationSettingAttribute : Attribute
{
    public ConfigurationSettingAttribute(string key)
    {
        Key = key;
    }

    public string Key { get; }
}
