/*
 * Holds the takeoff program options cached under the name ScapDrarevex:POPTs. PoptSnapshotManager
 * fills it from a Popt entity or a PoptSnapshot, and TakeoffManager maps it to
 * ScapToProgramOptions before overlaying per-aircraft TravelOps items. Its fields mirror
 * PoptSnapshot without aircraft type, engine type, tenant or anchor data.
 */
using System;
using Volo.Abp.Caching;
using IxbeRio.ScapDrarevex.Scap;
using Volo.Abp;
using Volo.Abp.BlobStoring;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapDrarevex.Takeoff.Caching
{
    [CacheName("ScapDrarevex:POPTs")]
    public class PoptCacheItem
    {
        public Guid Id { get; set; }
        public V1VrChoice V1VrChoice { get; set; }
        public V2VsChoice V2VsChoice { get; set; }
        public RunwayEndScreenHeightInFeet RunwayEndScreenHeightInFeet { get; set; }
        public ExtendedSecondSegmentFlag ExtendedSecondSegmentFlag { get; set; }
        /// <summary>
        /// The two alignment allowances are separate, non-nullable metre values: one for TORA/TODA
        /// and one for ASDA.
        /// </summary>
        public double AlignmentAllowanceForToraTodaInMeters { get; set; }
        public double AlignmentAllowanceForAsdaInMeters { get; set; }
        public FixedGrossLevelOffHeightFlag FixedGrossLevelOffHeightFlag { get; set; }
        /// <summary>
        /// Nullable values, here and in the gradient and thrust ratio fields, keep an unset value
        /// distinct from zero.
        /// </summary>
        public double? LowestLimitGrossLevelOffHeightInFeet { get; set; }
        public SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; set; }
        public double SelectedMaxComputationalWeightInKilograms { get; set; }
        public double TogaTimeLimitInMinutes { get; set; }
        public ForwardCenterOfGravityPositionLimitFlag ForwardCenterOfGravityPositionLimitFlag { get; set; }
        public double? SecondSegmentGradientInPercent { get; set; }
        public AlignmentAllowanceLineUpFlag AlignmentAllowanceLineUpFlag { get; set; }
        public double? ThrustReducedOrMaxRatio { get; set; }
        public double? FourthSegmentGradientInPercent { get; set; }
        public double? FirstSegmentGradientInPercent { get; set; }
    }
}
