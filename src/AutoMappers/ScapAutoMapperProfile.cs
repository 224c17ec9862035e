/*
 * Registers an AutoMapper map from AdvancedAircraftScapItem to its cache item type, copying the
 * members that share names.
 */
using AutoMapper;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Scap.Caching;

namespace IxbeRio.ScapDrarevex.AutoMappers;

public class ScapAutoMapperProfile : Profile
{
    public ScapAutoMapperProfile()
    {
        this.CreateMap<AdvancedAircraftScapItem, AdvancedAircraftScapItemCacheItem>();
    }
}
