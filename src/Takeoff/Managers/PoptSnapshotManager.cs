/*
 * Supplies the Popt-specific mappings for the shared snapshot manager. A live Popt or a stored
 * PoptSnapshot becomes a PoptCacheItem through the domain module's object mapper. A Popt is copied
 * field by field into a new PoptSnapshot whose id is freshly generated and whose PoptId is the
 * entity's id.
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
    public class PoptSnapshotManager :
        AnchorEntitySnapshotManagerBase<
            Popt, Guid, 
            PoptSnapshot, Guid, 
            PoptCacheItem>,
        IPoptSnapshotManager
    {
        protected IObjectMapper<ScapDrarevexDomainModule> ObjectMapper =>
            LazyServiceProvider.LazyGetRequiredService<IObjectMapper<ScapDrarevexDomainModule>>();
        
        
        protected override PoptCacheItem MapToCacheItem(Popt entity)
        {
            return ObjectMapper.Map<Popt, PoptCacheItem>(entity);
        }

        protected override PoptCacheItem MapToCacheItem(PoptSnapshot snapshot)
        {
            return ObjectMapper.Map<PoptSnapshot, PoptCacheItem>(snapshot);
        }

        protected override PoptSnapshot MapToSnapshot(Popt entity)
        {
            // Arguments are positional and follow the PoptSnapshot constructor, not the property
            // order: LowestLimitGrossLevelOffHeightInFeet and the other nullable values come last
            // because the constructor makes them optional. Several arguments are doubles, so
            // swapping two of them, such as the TORA/TODA and ASDA allowances, would still
            // compile.
            return new(GuidGenerator.Create(), entity.Id, entity.AcType, entity.EngineType,
                entity.V1VrChoice, entity.V2VsChoice, entity.RunwayEndScreenHeightInFeet,
                entity.ExtendedSecondSegmentFlag, entity.AlignmentAllowanceForToraTodaInMeters,
                entity.AlignmentAllowanceForAsdaInMeters, entity.FixedGrossLevelOffHeightFlag,
                entity.SelectedMaxComputationalWeightFlag, entity.SelectedMaxComputationalWeightInKilograms,
                entity.TogaTimeLimitInMinutes, entity.ForwardCenterOfGravityPositionLimitFlag,
                entity.AlignmentAllowanceLineUpFlag, entity.LowestLimitGrossLevelOffHeightInFeet, entity.SecondSegmentGradientInPercent,
                entity.ThrustReducedOrMaxRatio, entity.FourthSegmentGradientInPercent, entity.FirstSegmentGradientInPercent);
        }
    }
}
