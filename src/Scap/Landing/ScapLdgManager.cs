/*
 * Turns one landing request and a list of runway QFU items into an array of landing cases, one per
 * item. Program options and aircraft configuration are fetched once from the landing manager for
 * the aircraft and arrival time. The wind limits and the conservative-wind flag are also read once
 * from settings. Each QFU then gets its own copies of those parts, plus wind components resolved
 * against its bearing. The remaining overrides supply the case name, the template name, the stage,
 * and the aircraft and engine type taken from the first case.
 */
using IxbeRio.RunwayUtils;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Landing;
using IxbeRio.ScapDrarevex.Scap.Data;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ZmvbMissia.Extensions;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Settings;
using IxbeRio.ScapDrarevex.Settings;

namespace IxbeRio.ScapDrarevex.Scap.Landing;

[ExposeServices(typeof(IScapLdgManager), typeof(IScapManager<ScapLdg>))]
public class ScapLdgManager : ScapDrarevexManagerBase<ScapLdg>, IScapLdgManager
{
    protected ILandingManager LandingManager => LazyServiceProvider.LazyGetRequiredService<ILandingManager>();

    public virtual async Task<ScapLdg[]> MapToScapLdgsAsync(ScapLdgInput input, List<DrarevexQfuItem> items)
    {
        // Keeps the request timestamp as given, possibly null, before the next line may fill the
        // arrival time from it.
        var retrieveTime = input.Timestamp;

        // Writes back into the caller's input. The arrival time falls back to the timestamp, then
        // to the current clock.
        input.ArrivalTime ??= input.Timestamp ?? Clock.Now;

        var poptl = await LandingManager.GetProgramOptionsAsync(input.AcType, input.EngineType,
            input.AcReg, input.ArrivalTime, retrieveTime).ConfigureAwait(false);
        // The contamination condition comes from the request, not from the fetched options.
        poptl = poptl.WithSurfaceContaminationCondition(input.SurfaceContaminationCondition);


        var confl = await LandingManager.GetAircraftConfigurationAsync(input.AcType,
            input.EngineType, input.AcReg, input.ArrivalTime, retrieveTime).ConfigureAwait(false);


        var commonLinpa = new ScapLdgCommonLinpa(input.AcType, input.EngineType)
            .WithAirportIdentification(input.AirportIcaoIdentifier, input.AirportId);


        // A missing setting gives null, which leaves that wind component unclamped in the
        // meteorological conditions.
        var maxHeadWindComponentInKt =
            (await SettingProvider.GetOrNullAsync(ScapDrarevexSettings.MaxHeadWindComponentValueInKt)
                .ConfigureAwait(false))?.To<double>();

        var maxTailWindComponentInKt =
            (await SettingProvider.GetOrNullAsync(ScapDrarevexSettings.MaxTailWindComponentValueInKt)
                .ConfigureAwait(false))?.To<double>();

        var maxCrossWindComponentInKt =
            (await SettingProvider.GetOrNullAsync(ScapDrarevexSettings.MaxCrossWindComponentInKt)
                .ConfigureAwait(false))?.To<double>();

        // Defaults to false when the setting has no value.
        var useConservativeWind = await SettingProvider.GetAsync(ScapDrarevexSettings.UseConservativeWind, false)
            .ConfigureAwait(false);

        return items.Select(qfu =>
        {
            // Each case gets its own copies, so a change to one case's options or configuration
            // does not reach another. The common block, by contrast, is one instance shared by all
            // cases.
            var poptlCopy = poptl.DeepCopy();
            var conflCopy = confl.DeepCopy();

            // A stored magnetic bearing wins; otherwise the bearing is derived from the runway
            // identifier.
            var magneticBearing = qfu.MagneticBearing ?? qfu.RunwayIdentifier.ToMagneticBearing();


            var windComponent = magneticBearing.GetWindComponent(input.WindDirection, input.WindSpeedInKt);
            var crossWindComponent = magneticBearing.GetCrossWindComponent(input.WindDirection, input.WindSpeedInKt);

            if (useConservativeWind)
            {
                // Head and tail components are floored toward more tailwind, for example 5.7
                // becomes 5 and -2.3 becomes -3. Crosswind is rounded away from zero, for example
                // -7.2 becomes -8.
                windComponent = Math.Floor(windComponent);
                crossWindComponent =
                    Math.Ceiling(Math.Abs(crossWindComponent)) * Math.Sign(crossWindComponent);
            }

            // Limits and wind values are passed with the default knot unit. QNH is taken as hPa,
            // which also sets the altitude option to QNH.
            var meteorologicalConditions = new ScapLdgMeteorologicalConditions(input.TemperatureInCelsius, windComponent,
                    crossWindComponent, maxHeadWindComponentInKt, maxTailWindComponentInKt, maxCrossWindComponentInKt)
                .SetQnh(input.QnhInHPa);

            var runwayData = ObjectMapper.Map<DrarevexQfuItem, ScapLdgRunwayData>(qfu);

            return new ScapLdg(commonLinpa, poptlCopy, conflCopy, meteorologicalConditions, runwayData);
        }).ToArray();
    }

    /// <summary>
    /// For example, a GUID yields TLP05_LANDING_POINT_ followed by its 32 hex digits in upper case
    /// and then _N.
    /// </summary>
    protected override string GetScapNameFunc(Guid identifier) =>
        $"TLP05_LANDING_POINT_{identifier:N}_N".ToUpper();

    protected override (AcType acType, EngineType engineType) FetchAcTypeAndEngineType(params ScapLdg[] scapIns)
    {
        // An empty call is a business error rather than a default type pair.
        if (!scapIns.Any())
            throw new BusinessException("ScapDrarevex:010002");


        // Only the first case is read. All cases built by MapToScapLdgsAsync share one common
        // block, so they agree.
        var acType = scapIns.First().CommonLinpa.AcType;
        var engineType = scapIns.First().CommonLinpa.EngineType;


        return (acType, engineType);
    }

    protected override string TlpPointArrTemplateName => "DrarevexLdgTplPointArr";
    protected override CalculationStage CalculationStage => CalculationStage.Landing;
}
