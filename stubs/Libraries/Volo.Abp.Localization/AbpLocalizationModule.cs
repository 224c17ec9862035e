// Stand-in for ABP's Volo.Abp.Localization package (not served here): JSON texts of a resource type read from
// embedded files, served through IStringLocalizer<TResource>.
using System.Globalization;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Volo.Abp.Modularity;

namespace Volo.Abp.Localization;

public class AbpLocalizationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.Replace(ServiceDescriptor.Singleton<IStringLocalizerFactory, JsonStringLocalizerFactory>());
        context.Services.TryAddTransient(typeof(IStringLocalizer<>), typeof(StringLocalizer<>));
    }
}

public interface ILocalizableString
{
}

public class LocalizableString : ILocalizableString
{
    /// <summary>
    /// The resource type and name are dropped, unlike ABP's LocalizableString, which keeps them for
    /// later lookup.
    /// </summary>
    public LocalizableString(Type resourceType, string name)
    {
    }
}

public class AbpLocalizationOptions
{
    public LocalizationResourceDictionary Resources { get; } = new();
}

public class LocalizationResourceDictionary : Dictionary<Type, LocalizationResource>
{
    public LocalizationResource Add<TResource>(string defaultCultureName)
    {
        var resource = new LocalizationResource(typeof(TResource), defaultCultureName);
        this[typeof(TResource)] = resource;
        return resource;
    }
}

public class LocalizationResource
{
    public Type ResourceType { get; }

    public string DefaultCultureName { get; }

    /// <summary>
    /// Texts by culture name, then by key.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> Texts { get; } = new();

    public LocalizationResource(Type resourceType, string defaultCultureName)
    {
        ResourceType = resourceType;
        DefaultCultureName = defaultCultureName;
    }

    /// <summary>
    /// Reads every "{culture, texts}" JSON file embedded in the resource type's assembly under the given folder.
    /// </summary>
    public LocalizationResource AddVirtualJson(string virtualPath)
    {
        var assembly = ResourceType.Assembly;
        var prefix = virtualPath.Trim('/').Replace('/', '.') + ".";
        foreach (var name in assembly.GetManifestResourceNames().Where(n => n.Contains(prefix) && n.EndsWith(".json")))
        {
            using var stream = assembly.GetManifestResourceStream(name)!;
            var file = JsonSerializer.Deserialize<JsonLocalizationFile>(stream, new JsonSerializerOptions { PropertyNameCaseInsensitive = true })!;
            Texts[file.Culture] = file.Texts;
        }

        return this;
    }

    private sealed class JsonLocalizationFile
    {
        public string Culture { get; set; } = default!;

        public Dictionary<string, string> Texts { get; set; } = new();
    }
}

public class JsonStringLocalizerFactory : IStringLocalizerFactory
{
    private readonly AbpLocalizationOptions _options;

    public JsonStringLocalizerFactory(IOptions<AbpLocalizationOptions> options)
    {
        _options = options.Value;
    }

    public IStringLocalizer Create(Type resourceSource) =>
        new JsonStringLocalizer(_options.Resources.TryGetValue(resourceSource, out var resource) ? resource : null);

    /// <summary>
    /// A localizer made from a base name finds no text, so every key comes back as itself; ABP's
    /// factory resolves such names through its resources or falls back to the inner factory.
    /// </summary>
    public IStringLocalizer Create(string baseName, string location) => new JsonStringLocalizer(null);
}

/// <summary>
/// Looks a key up in the current UI culture, then its parent, then the default culture; an unknown key gives
/// the key itself, marked as not found.
/// </summary>
public class JsonStringLocalizer : IStringLocalizer
{
    private readonly LocalizationResource? _resource;

    public JsonStringLocalizer(LocalizationResource? resource)
    {
        _resource = resource;
    }

    public LocalizedString this[string name] => Find(name) is { } value
        ? new LocalizedString(name, value)
        : new LocalizedString(name, name, resourceNotFound: true);

    public LocalizedString this[string name, params object[] arguments]
    {
        get
        {
            var text = this[name];
            return new LocalizedString(name, string.Format(CultureInfo.CurrentCulture, text.Value, arguments), text.ResourceNotFound);
        }
    }

    /// <summary>
    /// Only the default culture's texts are listed, whatever the current UI culture and
    /// includeParentCultures are; ABP's localizer lists the current culture's texts.
    /// </summary>
    public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures) =>
        _resource?.Texts.GetValueOrDefault(_resource.DefaultCultureName)?.Select(t => new LocalizedString(t.Key, t.Value)) ?? [];

    private string? Find(string name)
    {
        if (_resource == null)
        {
            return null;
        }

        var culture = CultureInfo.CurrentUICulture;
        foreach (var cultureName in new[] { culture.Name, culture.Parent.Name, _resource.DefaultCultureName })
        {
            if (_resource.Texts.TryGetValue(cultureName, out var texts) && texts.TryGetValue(name, out var value))
            {
                return value;
            }
        }

        return null;
    }
}
