/*
 * Supplies the Conf-specific mappings for the shared snapshot manager: it converts a live Conf or
 * a stored ConfSnapshot to the same ConfCacheItem, and copies a Conf into a new ConfSnapshot. Both
 * cache mappings go through the domain module's object mapper, so the cached shape is the same
 * whichever source it comes from.
 */
using System;
using JetBrains.Annotations;
using Microsoft.Extensions.Localization;
using IxbeRio.EntitySnapshot.Manager;
using IxbeRio.ScapDrarevex.Takeoff.Caching;
using IxbeRio.ScapDrarevex.Localization;
using Volo.Abp;
using Volo.Abp.BlobStoring;
using Volo.Abp.Caching;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
using Volo.Abp.ObjectMapping;
using Volo.Abp.Settings;
using Volo.Abp.Validation;
using IxbeRio.ScapDrarevex.Scap;

namespace IxbeRio.ScapDrarevex.Takeoff.Managers
{
    public class ConfSnapshotManager :
        AnchorEntitySnapshotManagerBase<
            Conf, Guid, 
            ConfSnapshot, Guid, 
            ConfCacheItem>,
        IConfSnapshotManager
    {
        /// <summary>
        /// Resolved through the lazy service provider when first used, not through the constructor.
        /// </summary>
        protected IObjectMapper<ScapDrarevexDomainModule> ObjectMapper =>
            LazyServiceProvider.LazyGetRequiredService<IObjectMapper<ScapDrarevexDomainModule>>();
        
        
        protected override ConfCacheItem MapToCacheItem(Conf entity)
        {
            return ObjectMapper.Map<Conf, ConfCacheItem>(entity);
        }

        protected override ConfCacheItem MapToCacheItem(ConfSnapshot snapshot)
        {
            return ObjectMapper.Map<ConfSnapshot, ConfCacheItem>(snapshot);
        }

        protected override ConfSnapshot MapToSnapshot(Conf entity)
        {
            // The snapshot gets a fresh id, and entity.Id is passed as its link to the Conf.
            // Values are positional, so they must follow the ConfSnapshot constructor's parameter
            // order.
            return new(GuidGenerator.Create(), entity.Id,
                entity.AcType, entity.EngineType, entity.TakeoffConfiguration, entity.AirConditioning,
                entity.AntiIcing, entity.AntiSkid, entity.ThrustReverseCredit, entity.MelLandingGearPosition,
                entity.LandingGearPosition, entity.AutoBrakes, entity.MelBrake, entity.EngineFailure, entity.EngineOption);
        }
    }
}
