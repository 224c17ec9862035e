/*
 * Turns one takeoff input and a list of runway-direction items with obstacle data into one ScapTo
 * per item. Program options and the aircraft configuration are fetched once per call and
 * deep-copied for each item. Wind limits and the conservative-wind switch are also read from
 * settings once per call. For each item, the runway bearing yields the along-runway and crosswind
 * components, which feed a meteorological block together with temperature and QNH. The overrides
 * give the base manager its name format, its aircraft/engine pair, its template and its
 * calculation stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using IxbeRio.RunwayUtils;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap.Data;
using IxbeRio.ScapDrarevex.Takeoff;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ZmvbMissia.Extensions;
using Volo.Abp;
using Volo.Abp.DependencyInjection;
using Volo.Abp.ObjectMapping;
using Volo.Abp.Settings;
using IxbeRio.ScapDrarevex.Settings;

namespace IxbeRio.ScapDrarevex.Scap.Takeoff;

[ExposeServices(typeof(IScapToManager), typeof(IScapManager<ScapTo>))]
public class ScapToManager : ScapDrarevexManagerBase<ScapTo>, IScapToManager
{
    /// <summary>
    /// Resolved from the lazy service provider on each access.
    /// </summary>
    protected ITakeoffManager TakeoffManager => LazyServiceProvider.LazyGetRequiredService<ITakeoffManager>();
    public virtual async Task<ScapTo[]> MapToScapTosAsync(ScapToInput input,
        List<DrarevexQfuWithObstacleData> items)
    {
        // Keeps the original, possibly null Timestamp. Both lookups receive it alongside the
        // defaulted departure time.
        var retrieveTime = input.Timestamp;
        // This writes back to the caller's input object, so DepartureTime stays set after the
        // call.
        input.DepartureTime ??= input.Timestamp ?? Clock.Now;
        var popt = await TakeoffManager
            .GetProgramOptionsAsync(input.AcType, input.EngineType, input.AcReg, input.DepartureTime,
                retrieveTime)
            .ConfigureAwait(false);

        popt = popt.WithSurfaceContaminationCondition(input.SurfaceContaminationCondition);

        var conf = await TakeoffManager
            .GetAircraftConfigurationAsync(input.AcType, input.EngineType, input.AcReg, input.DepartureTime,
                retrieveTime)
            .ConfigureAwait(false);

        var commonTinpa = new ScapToCommonTinpa(input.AcType, input.EngineType)
            .WithAirportIdentification(input.AirportIcaoIdentifier, input.AirportId);
        // A missing setting stays null, and ScapToMeteorologicalConditions applies no limit for a
        // null value.
        var maxHeadWindComponentInKt = (await SettingProvider.GetOrNullAsync(ScapDrarevexSettings.MaxHeadWindComponentValueInKt)
            .ConfigureAwait(false))?.To<double>();
        var maxTailWindComponentInKt = (await SettingProvider.GetOrNullAsync(ScapDrarevexSettings.MaxTailWindComponentValueInKt)
            .ConfigureAwait(false))?.To<double>();
        var maxCrossWindComponentInKt = (await SettingProvider.GetOrNullAsync(ScapDrarevexSettings.MaxCrossWindComponentInKt)
            .ConfigureAwait(false))?.To<double>();
        // Falls back to false when the setting is not defined.
        var useConservativeWind = await SettingProvider
            .GetAsync(ScapDrarevexSettings.UseConservativeWind, false)
            .ConfigureAwait(false);
        var temperatureInCelsius = input.TemperatureInCelsius;
        // A null assumed temperature compares false, so the real value is kept. For example, with
        // a real temperature of 15 °C, an assumed 40 gives 40 and an assumed 10 leaves 15.
        if (input.AssumedTemperatureInCelsius > temperatureInCelsius)
        {
            temperatureInCelsius =
                input.AssumedTemperatureInCelsius
                    .Value; //If assumed temperature given and greater than real temperature, then use given value instead of real temperature.
        }

        return items
            .Select(item =>
            {
                // Each ScapTo gets its own copies, so changes made through one result do not reach
                // the others or the fetched originals.
                var poptCopy = popt.DeepCopy();
                var confCopy = conf.DeepCopy();
                //If the mag brg is null, 
                //at least it will have the runway identifier, so just calculate based on it.
                var runwayBearing = item.Qfu.MagneticBearing ?? item.Qfu.RunwayIdentifier.ToMagneticBearing();
                var windComponent = runwayBearing.GetWindComponent(input.WindDirection, input.WindSpeedInKt);
                var crossWindComponent =
                    runwayBearing.GetCrossWindComponent(input.WindDirection, input.WindSpeedInKt);
                if (useConservativeWind)
                {
                    // Floor lowers a headwind and enlarges a tailwind: 7.8 becomes 7 and -2.3
                    // becomes -3.
                    windComponent = Math.Floor(windComponent);
                    // Crosswind is rounded up in magnitude while keeping its sign, so -5.3
                    // becomes -6.
                    crossWindComponent = Math.Ceiling(Math.Abs(crossWindComponent)) * Math.Sign(crossWindComponent);
                }

                
                // Components and limits are passed in knots, the constructor's default unit, and
                // are converted there. SetQnh switches the altitude option to QNH.
                var meteorologicalConditions = new ScapToMeteorologicalConditions(
                        temperatureInCelsius,
                        windComponent,
                        crossWindComponent,
                        maxHeadWindComponentInKt,
                        maxTailWindComponentInKt,
                        maxCrossWindComponentInKt)
                    .SetQnh(input.QnhInHPa);

                var runwayData = ObjectMapper.Map<DrarevexQfuItem, ScapToRunwayData>(item.Qfu);
                var obstacleData = item.ObstacleData.ToScapToObstacleData();
                
                // ToArray runs all the per-item work immediately rather than deferring it.
                return new ScapTo(commonTinpa, poptCopy, confCopy, meteorologicalConditions, runwayData,
                    obstacleData);
            })
            .ToArray();
    }

    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens, and ToUpper then uppercases those
    /// letters together with the fixed text.
    /// </summary>
    protected override string GetScapNameFunc(Guid identifier) => $"TLP01_TAKEOFF_POINT_{identifier:N}_N".ToUpper();

    /// <summary>
    /// Only the first ScapTo supplies the pair. An empty array throws a BusinessException logged at
    /// warning level.
    /// </summary>
    protected override (AcType, EngineType) FetchAcTypeAndEngineType(params ScapTo[] scapIns)
    {
        if (!scapIns.Any())
            throw new BusinessException("ScapDrarevex:010002",
                logLevel: LogLevel.Warning);

        var acType = scapIns.First().CommonTinpa.AcType;
        var engineType = scapIns.First().CommonTinpa.EngineType;
        return (acType, engineType);
    }

    /// <summary>
    /// Template name and stage used by the base manager for the takeoff case.
    /// </summary>
    protected override string TlpPointArrTemplateName => "DrarevexToTplPointArr";
    protected override CalculationStage CalculationStage => CalculationStage.Takeoff;
}
