/*
 * Plugs Confl into the shared anchor snapshot manager by overriding its three mapping hooks. A
 * live Confl or a stored ConflSnapshot becomes a ConflCacheItem through the object mapper, and a
 * Confl becomes a new ConflSnapshot through its constructor. The generic base class, typed over
 * entity, snapshot and cache item, owns the caching and anchoring, and this class keeps no state
 * of its own.
 */
using System;
using Volo.Abp;
using Volo.Abp.Linq;
using Volo.Abp.Settings;
using Volo.Abp.Timing;
using Volo.Abp.Data;
using System.Linq.Expressions;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Caching.Distributed;
using Volo.Abp.Localization;
using Volo.Abp.DistributedLocking;
using Volo.Abp.Domain.Services;
using Volo.Abp.Auditing;
using Volo.Abp.Caching;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.ObjectMapping;
using Volo.Abp.TextTemplating;
using IxbeRio.ScapDrarevex.Landing.Caching;
using IxbeRio.EntitySnapshot.Anchoring;
using IxbeRio.EntitySnapshot.Manager;

namespace IxbeRio.ScapDrarevex.Landing.Managers
{
    public class ConflSnapshotManager : AnchorEntitySnapshotManagerBase<Confl, Guid, ConflSnapshot, Guid, ConflCacheItem>, IConflSnapshotManager
    {
        /// <summary>
        /// Resolved through the lazy service provider, which throws if no mapper for the domain
        /// module is registered; the mapping rules come from that module's configuration.
        /// </summary>
        protected IObjectMapper<ScapDrarevexDomainModule> ObjectMapper => LazyServiceProvider.LazyGetRequiredService<IObjectMapper<ScapDrarevexDomainModule>>();
                protected override ConflCacheItem MapToCacheItem(Confl entity)
                {
                    return ObjectMapper.Map<Confl, ConflCacheItem>(entity);
                }
        
                protected override ConflCacheItem MapToCacheItem(ConflSnapshot snapshot)
                {
                    return ObjectMapper.Map<ConflSnapshot, ConflCacheItem>(snapshot);
                }
        
                /// <summary>
                /// Each call draws a new Guid, so every snapshot is its own row, and entity.Id is
                /// passed second as the link back to the Confl. AcType and EngineType are copied
                /// even though the cache item has neither. The arguments are positional, so their
                /// order must follow the ConflSnapshot constructor.
                /// </summary>
                protected override ConflSnapshot MapToSnapshot(Confl entity)
                {
                    return new ConflSnapshot(
                        GuidGenerator.Create(),
                        entity.Id,
                        entity.AcType,
                        entity.EngineType,
                        entity.ApproachConfiguration,
                        entity.LandingConfiguration,
                        entity.AirConditioning,
                        entity.AntiIcing,
                        entity.GroundSpoilers,
                        entity.AntiSkid,
                        entity.ThrustReverseCredit,
                        entity.LandingGearPosition,
                        entity.MelLandingGearPosition,
                        entity.AutoBrakes,
                        entity.MelBrake
                );
                }

               
        
    }
}
