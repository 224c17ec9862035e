// Stand-in for ABP's Volo.Abp.Settings package (not served here): setting definitions from the registered
// providers; a value comes from configuration "Settings:<name>" when given, else from the definition's default.
using Microsoft.Extensions.Configuration;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Localization;

namespace Volo.Abp.Settings;

public class SettingDefinition
{
    public string Name { get; }

    public string? DefaultValue { get; set; }

    /// <summary>
    /// The display name is dropped, while ABP keeps it on the definition.
    /// </summary>
    public SettingDefinition(string name, string? defaultValue = null, ILocalizableString? displayName = null)
    {
        Name = name;
        DefaultValue = defaultValue;
    }
}

public interface ISettingDefinitionContext
{
    void Add(params SettingDefinition[] definitions);
}

public interface ISettingDefinitionProvider
{
    void Define(ISettingDefinitionContext context);
}

public abstract class SettingDefinitionProvider : ISettingDefinitionProvider, ITransientDependency
{
    public abstract void Define(ISettingDefinitionContext context);
}

public interface ISettingProvider
{
    Task<string?> GetOrNullAsync(string name);
}

public class SettingProvider : ISettingProvider, ISettingDefinitionContext, ITransientDependency
{
    private readonly Dictionary<string, SettingDefinition> _definitions = new();
    private readonly IConfiguration _configuration;

    public SettingProvider(IEnumerable<ISettingDefinitionProvider> providers, IConfiguration configuration)
    {
        _configuration = configuration;
        foreach (var provider in providers)
        {
            provider.Define(this);
        }
    }

    public void Add(params SettingDefinition[] definitions)
    {
        foreach (var definition in definitions)
        {
            _definitions[definition.Name] = definition;
        }
    }

    public Task<string?> GetOrNullAsync(string name)
    {
        if (!_definitions.TryGetValue(name, out var definition))
        {
            throw new AbpException("Undefined setting: " + name);
        }

        // Only configuration and the default are consulted; ABP also checks global, tenant and
        // user values, stored by setting management, ahead of them.
        return Task.FromResult(_configuration["Settings:" + name] ?? definition.DefaultValue);
    }
}

public static class SettingProviderExtensions
{
    public static async Task<T> GetAsync<T>(this ISettingProvider settingProvider, string name, T defaultValue = default)
        where T : struct
    {
        var value = await settingProvider.GetOrNullAsync(name);
        return value?.To<T>() ?? defaultValue;
    }
}
