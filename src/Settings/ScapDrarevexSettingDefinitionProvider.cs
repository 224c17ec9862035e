/*
 * Registers seven takeoff-calculation settings: maximum headwind, tailwind and crosswind
 * components in knots, one flag per limit saying whether calculation may go on when that limit is
 * exceeded, and a conservative-wind flag. Each gets a localized display name from
 * ScapDrarevexResource, keyed by its setting name plus _DisplayName.
 */
using IxbeRio.ScapDrarevex.Localization;
using Volo.Abp.Localization;
using Volo.Abp.Settings;

namespace IxbeRio.ScapDrarevex.Settings;

public class ScapDrarevexSettingDefinitionProvider : SettingDefinitionProvider
{
    public override void Define(ISettingDefinitionContext context)
    {
        // No default value is passed for the three wind limits, so they have no value until one is
        // set at some level.
        var maxHeadWind = new SettingDefinition(ScapDrarevexSettings.MaxHeadWindComponentValueInKt, displayName:  new LocalizableString(typeof(ScapDrarevexResource),"MaxHeadWindComponentValueInKt_DisplayName"));
        // Setting values are strings, so the default is the literal "false", and readers must
        // parse it to a boolean.
        var allowCalculateWhenSurpassMaxHeadWind = new SettingDefinition(ScapDrarevexSettings.AllowCalculateWhenSurpassMaxHeadWind, "false", displayName:  new LocalizableString(typeof(ScapDrarevexResource),"AllowCalculateWhenSurpassMaxHeadWind_DisplayName"));
        var maxTailWind = new SettingDefinition(ScapDrarevexSettings.MaxTailWindComponentValueInKt, displayName:  new LocalizableString(typeof(ScapDrarevexResource),"MaxTailWindComponentValueInKt_DisplayName"));
        var allowCalculateWhenSurpassMaxTailWind = new SettingDefinition(ScapDrarevexSettings.AllowCalculateWhenSurpassMaxTailWind, "false", displayName:  new LocalizableString(typeof(ScapDrarevexResource),"AllowCalculateWhenSurpassMaxTailWind_DisplayName"));
        var maxCrossWind = new SettingDefinition(ScapDrarevexSettings.MaxCrossWindComponentInKt, displayName:  new LocalizableString(typeof(ScapDrarevexResource),"MaxCrossWindComponentInKt_DisplayName"));
        var allowCalculateWhenSurpassMaxCrossWind = new SettingDefinition(ScapDrarevexSettings.AllowCalculateWhenSurpassMaxCrossWind, "false", displayName:  new LocalizableString(typeof(ScapDrarevexResource),"AllowCalculateWhenSurpassMaxCrossWind_DisplayName"));
        var useConservativeWind = new SettingDefinition(ScapDrarevexSettings.UseConservativeWind, "false", displayName:  new LocalizableString(typeof(ScapDrarevexResource),"UseConservativeWind_DisplayName"));

        // All seven definitions are added in one call; their names come from the
        // ScapDrarevexSettings constants.
        context.Add(
            maxHeadWind,
            allowCalculateWhenSurpassMaxHeadWind,
            maxTailWind,
            allowCalculateWhenSurpassMaxTailWind,
            maxCrossWind,
            allowCalculateWhenSurpassMaxCrossWind,
            useConservativeWind
        );
    }
}
