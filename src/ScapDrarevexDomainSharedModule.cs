/*
 * Registers the ScapDrarevex localization resource, with English as its default culture, in an ABP
 * module layered on the localization and airport-management shared modules.
 */
using IxbeRio.AirportManagement;
using IxbeRio.ScapDrarevex.Localization;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;

namespace IxbeRio.ScapDrarevex;

/// <summary>
/// ABP runs the ConfigureServices of these dependencies before this module's own.
/// </summary>
[DependsOn(
    typeof(AbpLocalizationModule),
    typeof(AirportManagementDomainSharedModule))]
public class ScapDrarevexDomainSharedModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // The texts are the JSON files embedded under Localization/ScapDrarevex.
        Configure<AbpLocalizationOptions>(options =>
        {
            options.Resources
                .Add<ScapDrarevexResource>("en")
                .AddVirtualJson("/Localization/ScapDrarevex");
        });
    }
}
