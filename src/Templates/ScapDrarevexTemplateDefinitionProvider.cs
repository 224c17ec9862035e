using Volo.Abp.TextTemplating;

namespace IxbeRio.ScapDrarevex.Templates;

/// <summary>
/// Registers the calculator input templates, embedded from this folder: the case file, the takeoff and
/// landing weather-point files and the job configuration.
/// </summary>
public class ScapDrarevexTemplateDefinitionProvider : TemplateDefinitionProvider
{
    public override void Define(ITemplateDefinitionContext context)
    {
        context.Add(
            new TemplateDefinition("DrarevexScapIn")
                .WithVirtualFilePath("/Templates/DrarevexScapIn.tpl", isInlineLocalized: true),
            new TemplateDefinition("DrarevexToTplPointArr")
                .WithVirtualFilePath("/Templates/DrarevexToTplPointArr.tpl", isInlineLocalized: true),
            new TemplateDefinition("DrarevexLdgTplPointArr")
                .WithVirtualFilePath("/Templates/DrarevexLdgTplPointArr.tpl", isInlineLocalized: true),
            new TemplateDefinition("DrarevexArjConfig")
                .WithVirtualFilePath("/Templates/DrarevexArjConfig.tpl", isInlineLocalized: true));
    }
}
