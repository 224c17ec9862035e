/*
 * Builds the inputs for a takeoff calculation for one aircraft type and engine type. Each Get
 * method reads the cached program options or aircraft configuration as of retrieveTime and maps it
 * to the program-facing type. When a registration is given, it then overlays that aircraft's
 * override items for the matching array, keeping only those in force at departureTime.
 * Dependencies are resolved lazily, and the Map methods expose the plain conversion without
 * overrides.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Scap.Caching;
using IxbeRio.ScapDrarevex.Scap.Takeoff;
using IxbeRio.ScapDrarevex.Takeoff.Caching;
using IxbeRio.ScapCommon.Extensions;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;
using Volo.Abp.ObjectMapping;

namespace IxbeRio.ScapDrarevex.Takeoff
{
    public class TakeoffManager : 
        DomainService, 
        ITakeoffManager, 
        ITransientDependency
    {
        protected IObjectMapper<ScapDrarevexDomainModule> ObjectMapper =>
            LazyServiceProvider.LazyGetRequiredService<IObjectMapper<ScapDrarevexDomainModule>>();

        protected IAdvancedAircraftScapItemManager AdvancedAircraftScapItemManager =>
            LazyServiceProvider.LazyGetRequiredService<IAdvancedAircraftScapItemManager>();
        
        protected IPoptManager PoptManager =>
            LazyServiceProvider.LazyGetRequiredService<IPoptManager>();
        
        protected IConfManager ConfManager =>
            LazyServiceProvider.LazyGetRequiredService<IConfManager>();
        
        public virtual async Task<ScapToProgramOptions> GetProgramOptionsAsync(AcType acType, EngineType engineType, 
                                                                               string? acReg = null, DateTime? departureTime = null, DateTime? retrieveTime = null)
        {
            var popt = ObjectMapper.Map<PoptCacheItem, ScapToProgramOptions>(
                await PoptManager.GetPoptAsync(acType, engineType, retrieveTime).ConfigureAwait(false));
            // With a null, empty or blank registration, the mapped defaults come back unchanged
            // and departureTime is not used.
            if (acReg.IsNullOrWhiteSpace()) return popt;
            // Both ends are inclusive, and a missing DueTime means no end: an item effective at
            // 08:00 with no due time applies to a 12:00 departure, as does one due exactly at
            // 12:00. With a null departureTime every comparison is false, so no overrides apply.
            foreach (var item in (await AdvancedAircraftScapItemManager.GetAdvancedAircraftScapItems(acReg!, AdvancedScapArrayName.TravelOps).ConfigureAwait(false))
                     .Where(x => 
                         x.EffectiveTime <= departureTime && departureTime <= (x.DueTime ?? DateTime.MaxValue))
                     .ToList())
                popt.WithArrayItem(ScapToProgramOptions.StaticArrayName, item.Index, item.Value);
            return popt;
        }

        public virtual async Task<ScapToAircraftConfiguration> GetAircraftConfigurationAsync(AcType acType, EngineType engineType, 
                                                                                             string? acReg = null, DateTime? departureTime = null, DateTime? retrieveTime = null)
        {
            var conf = ObjectMapper.Map<ConfCacheItem, ScapToAircraftConfiguration>(
                await ConfManager.GetConfAsync(acType, engineType, retrieveTime).ConfigureAwait(false));
            if (acReg.IsNullOrWhiteSpace()) return conf;
            // Same time-window rule as for program options, applied to TakeoffConfiguration items.
            foreach (var item in (await AdvancedAircraftScapItemManager.GetAdvancedAircraftScapItems(acReg!, AdvancedScapArrayName.TakeoffConfiguration).ConfigureAwait(false))
                     .Where(x => 
                         x.EffectiveTime <= departureTime && departureTime <= (x.DueTime ?? DateTime.MaxValue))
                     .ToList())
                conf.WithArrayItem(ScapToAircraftConfiguration.StaticArrayName, item.Index, item.Value);
            return conf;
        }
        
        /// <summary>
        /// Same conversion as the first step of GetProgramOptionsAsync, with no per-aircraft
        /// overrides.
        /// </summary>
        public ScapToProgramOptions MapToProgramOptions(PoptCacheItem cacheItem)
        {
            return ObjectMapper.Map<PoptCacheItem, ScapToProgramOptions>(cacheItem);
        }
        
        public ScapToAircraftConfiguration MapToAircraftConfiguration(ConfCacheItem cacheItem)
        {
            return ObjectMapper.Map<ConfCacheItem, ScapToAircraftConfiguration>(cacheItem);
        }
    }
}
