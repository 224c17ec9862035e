// Stand-in for ABP's Volo.Abp.TextTemplating and Volo.Abp.TextTemplating.Scriban packages (not served here):
// templates defined by the registered providers, read from files embedded in the provider's assembly, rendered
// by Scriban with the model as the global "model" and member names kept as they are.
using System.Globalization;
using Scriban;
using Scriban.Runtime;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.TextTemplating;

public class TemplateDefinition
{
    public string Name { get; }

    public string? VirtualFilePath { get; private set; }

    public TemplateDefinition(string name)
    {
        Name = name;
    }

    /// <summary>
    /// isInlineLocalized is ignored, so neither a localization function nor a per-culture file
    /// choice is set up as ABP's template rendering does.
    /// </summary>
    public TemplateDefinition WithVirtualFilePath(string virtualPath, bool isInlineLocalized)
    {
        VirtualFilePath = virtualPath;
        return this;
    }
}

public interface ITemplateDefinitionContext
{
    void Add(params TemplateDefinition[] definitions);
}

public interface ITemplateDefinitionProvider
{
    void Define(ITemplateDefinitionContext context);
}

public abstract class TemplateDefinitionProvider : ITemplateDefinitionProvider, ITransientDependency
{
    public abstract void Define(ITemplateDefinitionContext context);
}

public interface ITemplateRenderer
{
    Task<string> RenderAsync(string templateName, object? model = null);
}

public class TemplateRenderer : ITemplateRenderer, ITransientDependency
{
    private readonly Dictionary<string, (TemplateDefinition Definition, ITemplateDefinitionProvider Provider)> _definitions = new();

    public TemplateRenderer(IEnumerable<ITemplateDefinitionProvider> providers)
    {
        foreach (var provider in providers)
        {
            provider.Define(new DefinitionContext(definition => _definitions[definition.Name] = (definition, provider)));
        }
    }

    public virtual async Task<string> RenderAsync(string templateName, object? model = null)
    {
        if (!_definitions.TryGetValue(templateName, out var entry))
        {
            throw new AbpException("Undefined template: " + templateName);
        }

        var assembly = entry.Provider.GetType().Assembly;
        var suffix = entry.Definition.VirtualFilePath!.Replace('/', '.');
        var resourceName = assembly.GetManifestResourceNames().Single(n => n.EndsWith(suffix, StringComparison.OrdinalIgnoreCase));
        using var reader = new StreamReader(assembly.GetManifestResourceStream(resourceName)!);
        var template = Template.Parse(await reader.ReadToEndAsync(), resourceName);
        var globals = new ScriptObject { ["model"] = model };
        // ABP keeps Scriban's default renamer, which turns Name into name; here templates must use
        // the C# member names.
        var context = new TemplateContext { MemberRenamer = member => member.Name };
        context.PushCulture(CultureInfo.InvariantCulture);
        context.PushGlobal(globals);
        return await template.RenderAsync(context);
    }

    private sealed class DefinitionContext(Action<TemplateDefinition> add) : ITemplateDefinitionContext
    {
        public void Add(params TemplateDefinition[] definitions)
        {
            foreach (var definition in definitions)
            {
                add(definition);
            }
        }
    }
}
