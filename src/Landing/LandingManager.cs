/*
 * Builds the landing computation inputs for one aircraft. Program options come from the Poptl data
 * and the aircraft configuration from the Confl data; both are looked up by aircraft type and
 * engine type at an optional retrieval time and mapped with the module's object mapper. When a
 * registration is given, per-aircraft entries for the matching array are fetched, and each entry
 * valid at the arrival time is written at its index in the mapped result. The two Map methods
 * expose the mapping alone for callers that already hold a cache item.
 */
#nullable enable
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Domain.Services;
using Volo.Abp.ObjectMapping;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Landing.Caching;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Scap.Caching;
using IxbeRio.ScapDrarevex.Scap.Landing;

namespace IxbeRio.ScapDrarevex.Landing;

public class LandingManager : DomainService, ILandingManager
{
    #region ----- Services -----

    protected IObjectMapper<ScapDrarevexDomainModule> ObjectMapper => LazyServiceProvider.LazyGetRequiredService<IObjectMapper<ScapDrarevexDomainModule>>();

    protected IPoptlManager PoptlManager => LazyServiceProvider.LazyGetRequiredService<IPoptlManager>();

    protected IConflManager ConflManager => LazyServiceProvider.LazyGetRequiredService<IConflManager>();

    protected IAdvancedAircraftScapItemManager AdvancedAircraftScapItemManager => LazyServiceProvider.LazyGetRequiredService<IAdvancedAircraftScapItemManager>();

    #endregion

    /// <summary>
    /// 获取航空器机型所对应的 <see cref="ScapLdgProgramOptions"/>。
    /// </summary>
    public virtual async Task<ScapLdgProgramOptions> GetProgramOptionsAsync(AcType acType, EngineType engineType, string? acReg, DateTime? arrivalTime, DateTime? retrieveTime)
    {
        var itemInDatabase = await PoptlManager.GetPoptlAsync(acType, engineType, retrieveTime)
            .ConfigureAwait(false);

        var result = ObjectMapper.Map<PoptlCacheItem, ScapLdgProgramOptions>(itemInDatabase);

        // A null, empty or whitespace registration returns the type-level values with no
        // per-aircraft entries applied.
        if (acReg.IsNullOrWhiteSpace())
        {
            return result;
        }

        var itemsFromAircraft = await AdvancedAircraftScapItemManager.GetAdvancedAircraftScapItems(acReg, AdvancedScapArrayName.ScapLdgComputeOptions)
            .ConfigureAwait(false);
        // An entry applies when EffectiveTime <= arrivalTime <= DueTime, with both ends inclusive,
        // and a null DueTime counts as DateTime.MaxValue. For example, an entry effective at 08:00
        // with no DueTime applies to any arrival at 08:00 or later. With a null arrivalTime every
        // lifted comparison is false, so no entry applies.
        var itemsValid = itemsFromAircraft.Where(x => x.EffectiveTime <= arrivalTime && arrivalTime <= (x.DueTime ?? DateTime.MaxValue));
        foreach (var valid in itemsValid.ToList())
        {
            // Each valid entry writes its Value at its Index in the array named by
            // ScapLdgProgramOptions.StaticArrayName, in the order the entries were returned.
            result.WithArrayItem(ScapLdgProgramOptions.StaticArrayName, valid.Index, valid.Value);
        }

        return result;
    }


    /// <summary>
    /// 获取航空器机型所对应的 <see cref="ScapLdgAircraftConfiguration"/>。
    /// </summary>
    public virtual async Task<ScapLdgAircraftConfiguration> GetAircraftConfigurationAsync(AcType acType, EngineType engineType, string? acReg, DateTime? arrivalTime, DateTime? retrieveTime)
    {
        var itemInDatabase = await ConflManager.GetConflAsync(acType, engineType, retrieveTime)
            .ConfigureAwait(false);

        var result = ObjectMapper.Map<ConflCacheItem, ScapLdgAircraftConfiguration>(itemInDatabase);

        if (acReg.IsNullOrWhiteSpace())
        {
            return result;
        }

        // Follows the same override path as GetProgramOptionsAsync, but starts from the Confl data
        // and reads entries for the ScapLdgAircraftConfiguration array.
        var itemsFromAircraft = await AdvancedAircraftScapItemManager.GetAdvancedAircraftScapItems(acReg, AdvancedScapArrayName.ScapLdgAircraftConfiguration)
            .ConfigureAwait(false);
        // The same inclusive window applies as for program options: a null DueTime is open-ended,
        // and a null arrivalTime matches no entry.
        var itemsValid = itemsFromAircraft.Where(x => x.EffectiveTime <= arrivalTime && arrivalTime <= (x.DueTime ?? DateTime.MaxValue));
        foreach (var valid in itemsValid.ToList())
        {
            result.WithArrayItem(ScapLdgAircraftConfiguration.StaticArrayName, valid.Index, valid.Value);
        }

        return result;
    }


    /// <summary>
    /// 将 <see cref="PoptlCacheItem"/> 映射到 <see cref="ScapLdgProgramOptions"/> 对象。
    /// </summary>
    public ScapLdgProgramOptions MapToProgramOptions(PoptlCacheItem cacheItem)
    {
        return ObjectMapper.Map<PoptlCacheItem, ScapLdgProgramOptions>(cacheItem);
    }

    /// <summary>
    /// 将 <see cref="ConflCacheItem"/> 映射到 <see cref="ScapLdgAircraftConfiguration"/> 对象。
    /// </summary>
    public ScapLdgAircraftConfiguration MapToAircraftConfiguration(ConflCacheItem cacheItem)
    {
        return ObjectMapper.Map<ConflCacheItem, ScapLdgAircraftConfiguration>(cacheItem);
    }
}
