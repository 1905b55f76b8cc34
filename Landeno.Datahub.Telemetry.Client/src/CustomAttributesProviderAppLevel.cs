namespace Landeno.Datahub.Telemetry.Client;

/// <summary>
/// Attributes that describe the whole application; the provider adds them to the resource of
/// every signal.
/// </summary>
public class CustomAttributesProviderAppLevel
{
    private readonly Dictionary<string, object> _attributes = [];

    public IEnumerable<KeyValuePair<string, object>> Attributes => _attributes;

    /// <summary>
    /// A key set twice keeps the last value.
    /// </summary>
    public void SetAttribute(string key, object value) => _attributes[key] = value;
}
