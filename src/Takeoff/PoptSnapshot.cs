/*
 * Keeps a frozen copy of a Popt's takeoff program options together with its aircraft and engine
 * type, tied to the source Popt through PoptId. PoptSnapshotManager builds it from a Popt, and the
 * same object mapper turns either this snapshot or a live Popt into a PoptCacheItem, so the cache
 * can be filled from either source. The constructor sets only the copied values and the link;
 * TenantId, AnchorTime, UnAnchorTime and ModifierId keep their default values until assigned.
 */
using System;
using IxbeRio.EntitySnapshot.Anchoring;
using IxbeRio.ScapDrarevex.Takeoff.Managers;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapDrarevex.Takeoff
{
    public class PoptSnapshot : Entity<Guid>, IMultiTenant, IEntitySnapshot
    {
        /// <summary>
        /// Not set by the constructor, so it is null until assigned.
        /// </summary>
        public virtual Guid? TenantId { get; set; }
        public virtual AcType AcType { get; set; }
        public virtual EngineType EngineType { get; set; }
        public virtual V1VrChoice V1VrChoice { get; set; }
        public virtual V2VsChoice V2VsChoice { get; set; }
        public virtual RunwayEndScreenHeightInFeet RunwayEndScreenHeightInFeet { get; set; }
        public virtual ExtendedSecondSegmentFlag ExtendedSecondSegmentFlag { get; set; }
        public virtual double AlignmentAllowanceForToraTodaInMeters { get; set; }
        public virtual double AlignmentAllowanceForAsdaInMeters { get; set; }
        public virtual FixedGrossLevelOffHeightFlag FixedGrossLevelOffHeightFlag { get; set; }
        /// <summary>
        /// Optional; null when no lowest limit is given, which is the constructor default.
        /// </summary>
        public virtual double? LowestLimitGrossLevelOffHeightInFeet { get; set; }
        public virtual SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; set; }
        public virtual double SelectedMaxComputationalWeightInKilograms { get; set; }
        public virtual double TogaTimeLimitInMinutes { get; set; }
        public virtual ForwardCenterOfGravityPositionLimitFlag ForwardCenterOfGravityPositionLimitFlag { get; set; }
        public virtual double? SecondSegmentGradientInPercent { get; set; }
        public virtual AlignmentAllowanceLineUpFlag AlignmentAllowanceLineUpFlag { get; set; }
        public virtual double? ThrustReducedOrMaxRatio { get; set; }
        public virtual double? FourthSegmentGradientInPercent { get; set; }
        public virtual double? FirstSegmentGradientInPercent { get; set; }
        /// <summary>
        /// Not set by the constructor; it stays at DateTime's default value until assigned.
        /// </summary>
        public virtual DateTime AnchorTime { get; set; }
        /// <summary>
        /// Null until assigned; the constructor leaves it unset.
        /// </summary>
        public virtual DateTime? UnAnchorTime { get; set; }
        public virtual Guid? ModifierId { get; set; }
        /// <summary>
        /// Marks the key back to the anchoring Popt. PoptSnapshotManager fills it with the Popt's
        /// id, which is distinct from this snapshot's own Id.
        /// </summary>
        [AnchorEntityForeignKey]
        public virtual Guid PoptId { get; set; }

        /// <summary>
        /// Used by ORMs
        /// </summary>
        protected PoptSnapshot() { } 
        
        /// <summary>
        /// Required values come first, and the five nullable ones are optional with a null default,
        /// so callers that omit them get unset gradients, ratio and level-off height. The parameter
        /// order differs from the property order, which matters for positional calls.
        /// </summary>
        public PoptSnapshot(Guid id, Guid poptId, AcType acType, EngineType engineType, V1VrChoice v1VrChoice, V2VsChoice v2VsChoice, RunwayEndScreenHeightInFeet runwayEndScreenHeightInFeet,
            ExtendedSecondSegmentFlag extendedSecondSegmentFlag, double alignmentAllowanceForToraTodaInMeters, double alignmentAllowanceForAsdaInMeters,
            FixedGrossLevelOffHeightFlag fixedGrossLevelOffHeightFlag, SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
            double selectedMaxComputationalWeightInKilograms, double togaTimeLimitInMinutes, ForwardCenterOfGravityPositionLimitFlag forwardCenterOfGravityPositionLimitFlag,
            AlignmentAllowanceLineUpFlag alignmentAllowanceLineUpFlag, double? lowestLimitGrossLevelOffHeightInFeet = null,
            double? secondSegmentGradientInPercent = null, double? thrustReducedOrMaxRatio = null, double? fourthSegmentGradientInPercent = null, double? firstSegmentGradientInPercent = null) : base(id)
        {
            // The id argument goes to the base entity, while PoptId holds the source entity's id.
            PoptId = poptId;
            AcType = acType;
            EngineType = engineType;
            V1VrChoice = v1VrChoice;
            V2VsChoice = v2VsChoice;
            RunwayEndScreenHeightInFeet = runwayEndScreenHeightInFeet;
            ExtendedSecondSegmentFlag = extendedSecondSegmentFlag;
            AlignmentAllowanceForToraTodaInMeters = alignmentAllowanceForToraTodaInMeters;
            AlignmentAllowanceForAsdaInMeters = alignmentAllowanceForAsdaInMeters;
            FixedGrossLevelOffHeightFlag = fixedGrossLevelOffHeightFlag;
            SelectedMaxComputationalWeightFlag = selectedMaxComputationalWeightFlag;
            SelectedMaxComputationalWeightInKilograms = selectedMaxComputationalWeightInKilograms;
            TogaTimeLimitInMinutes = togaTimeLimitInMinutes;
            ForwardCenterOfGravityPositionLimitFlag = forwardCenterOfGravityPositionLimitFlag;
            AlignmentAllowanceLineUpFlag = alignmentAllowanceLineUpFlag;
            LowestLimitGrossLevelOffHeightInFeet = lowestLimitGrossLevelOffHeightInFeet;
            SecondSegmentGradientInPercent = secondSegmentGradientInPercent;
            ThrustReducedOrMaxRatio = thrustReducedOrMaxRatio;
            FourthSegmentGradientInPercent = fourthSegmentGradientInPercent;
            FirstSegmentGradientInPercent = firstSegmentGradientInPercent;
        }
    }
}
