/*
 * Plugs Poptl into the shared anchor snapshot manager. Live Poptl rows and stored PoptlSnapshot
 * rows both map to PoptlCacheItem through the object mapper, and a Poptl is copied field by field
 * into a new PoptlSnapshot. PoptlManager uses it through IPoptlSnapshotManager for reads, for
 * priming the cache and for un-anchoring.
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
    public class PoptlSnapshotManager : AnchorEntitySnapshotManagerBase<Poptl, Guid, PoptlSnapshot, Guid, PoptlCacheItem>, IPoptlSnapshotManager
    {
        protected IObjectMapper<ScapDrarevexDomainModule> ObjectMapper => LazyServiceProvider.LazyGetRequiredService<IObjectMapper<ScapDrarevexDomainModule>>();
        protected override PoptlCacheItem MapToCacheItem(Poptl entity)
        {
            return ObjectMapper.Map<Poptl, PoptlCacheItem>(entity);
        }

        protected override PoptlCacheItem MapToCacheItem(PoptlSnapshot snapshot)
        {
            return ObjectMapper.Map<PoptlSnapshot, PoptlCacheItem>(snapshot);
        }

        /// <summary>
        /// The two speed flags come before the nullable values because PoptlSnapshot's constructor
        /// takes all required arguments first. The seven trailing double? arguments share one type,
        /// so swapping two of them would still compile and store values in the wrong fields. The
        /// constructor sets none of AnchorTime, UnAnchorTime, ModifierId or TenantId, so they leave
        /// this method at their defaults.
        /// </summary>
        protected override PoptlSnapshot MapToSnapshot(Poptl entity)
        {
            return new PoptlSnapshot(
                GuidGenerator.Create(),
                entity.Id,
                entity.AcType,
                entity.EngineType,
                entity.SelectedMaxComputationalWeightFlag,
                entity.SelectedMaxComputationalWeightInKilograms,
                entity.ForwardCenterOfGravityPositionLimitFlag,
                entity.ApproachClimbSpeedFlag,
                entity.LandingClimbSpeedFlag,
                entity.ThresholdSpeedFactor,
                entity.ApproachClimbGrossGradientInPercent,
                entity.ApproachClimbSpeedValueInKt,
                entity.LandingClimbGrossGradientInPercent,
                entity.LandingClimbSpeedValueInKt,
                entity.RunwayEndScreenHeightInFeet,
                entity.Dv
        );
        }


    }
}
