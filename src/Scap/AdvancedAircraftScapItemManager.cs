/*
 * Returns the cached list of items for one aircraft registration and array name, and reads the
 * repository only on a cache miss. The cache key combines registration and array name. On a miss,
 * the factory queries the matching entities, maps them to cache items and wraps them in the cache
 * data object. The Items list of that object is what the caller gets.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using IxbeRio.ScapDrarevex.Scap.Caching;
using Volo.Abp.Caching;
using Volo.Abp.Domain.Services;
using Volo.Abp.ObjectMapping;

namespace IxbeRio.ScapDrarevex.Scap;

public class AdvancedAircraftScapItemManager : DomainService, IAdvancedAircraftScapItemManager
{
    private readonly IObjectMapper<ScapDrarevexDomainModule> _objectMapper;
    private readonly IAdvancedAircraftScapItemRepository _advancedAircraftScapItemRepository;
    private readonly IDistributedCache<AdvancedAircraftScapItemCacheData, AdvancedAircraftScapItemCacheKey> _cache;

    public AdvancedAircraftScapItemManager(
        IObjectMapper<ScapDrarevexDomainModule> objectMapper,
        IAdvancedAircraftScapItemRepository advancedAircraftScapItemRepository,
        IDistributedCache<AdvancedAircraftScapItemCacheData, AdvancedAircraftScapItemCacheKey> cache)
    {
        _objectMapper = objectMapper;
        _advancedAircraftScapItemRepository = advancedAircraftScapItemRepository;
        _cache = cache;
    }

    public async Task<List<AdvancedAircraftScapItemCacheItem>> GetAdvancedAircraftScapItems(string acReg,
        AdvancedScapArrayName arrayName)
    {
        return (await _cache.GetOrAddAsync(
            new AdvancedAircraftScapItemCacheKey(acReg, arrayName),
            async () =>
            {
                // An entity is included only when both the registration and the array name match.
                // If none match, an empty list is mapped and cached under the key, so later calls
                // with the same key do not query the repository.
                var advancedAircraftScapItems = await _advancedAircraftScapItemRepository.GetListAsync(x =>
                    x.AcReg == acReg && x.ArrayName == arrayName);

                return new AdvancedAircraftScapItemCacheData
                {
                    Items = _objectMapper.Map<List<AdvancedAircraftScapItem>, List<AdvancedAircraftScapItemCacheItem>>(
                        advancedAircraftScapItems)
                };
            })).Items;
    }
}
