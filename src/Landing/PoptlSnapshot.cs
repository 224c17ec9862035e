/*
 * Stored point-in-time copy of a Poptl, written by PoptlSnapshotManager.MapToSnapshot and used by
 * the snapshot manager for time-based lookups. It repeats every Poptl value field, links back to
 * the live row through PoptlId, and carries anchor and un-anchor times. PoptlManager supplies the
 * un-anchor time from the row's LastModificationTime after an update, or from its DeletionTime
 * after a delete.
 */
using System;
using Volo.Abp.Domain.Entities;
using IxbeRio.EntitySnapshot.Anchoring;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapDrarevex.Landing
{
    /// <summary>
    /// A plain entity rather than an audited aggregate, so it has no audit or soft-delete fields of
    /// its own.
    /// </summary>
    public class PoptlSnapshot : Entity<Guid>, IMultiTenant, IEntitySnapshot
    {
        /// <summary>
        /// Not set by either constructor.
        /// </summary>
        public virtual Guid? TenantId { get; set; }

        public virtual AcType AcType { get; set; }

        public virtual EngineType EngineType { get; set; }

        public virtual SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; set; }

        public virtual double SelectedMaxComputationalWeightInKilograms { get; set; }

        public virtual ForwardCenterOfGravityPositionLimitFlag ForwardCenterOfGravityPositionLimitFlag { get; set; }

        public virtual double? ThresholdSpeedFactor { get; set; }

        public virtual double? ApproachClimbGrossGradientInPercent { get; set; }

        public virtual ApproachClimbSpeedFlag ApproachClimbSpeedFlag { get; set; }

        public virtual double? ApproachClimbSpeedValueInKt { get; set; }

        public virtual double? LandingClimbGrossGradientInPercent { get; set; }

        public virtual LandingClimbSpeedFlag LandingClimbSpeedFlag { get; set; }

        public virtual double? LandingClimbSpeedValueInKt { get; set; }

        public virtual double? RunwayEndScreenHeightInFeet { get; set; }

        public virtual double? Dv { get; set; }

        /// <summary>
        /// Not set by the constructor, so it holds default(DateTime) until something else assigns
        /// it.
        /// </summary>
        public virtual DateTime AnchorTime { get; set; }
        /// <summary>
        /// Null after construction.
        /// </summary>
        public virtual DateTime? UnAnchorTime { get; set; }
        /// <summary>
        /// Not set by the constructor.
        /// </summary>
        public virtual Guid? ModifierId { get; set; }

        /// <summary>
        /// Marks PoptlId as the key to the anchoring Poptl; MapToSnapshot fills it from the
        /// entity's Id.
        /// </summary>
        [AnchorEntityForeignKey]
        public virtual Guid PoptlId { get; set; }

        /// <summary>
        /// Public parameterless constructor, unlike Poptl's protected one; it leaves every field at
        /// its default.
        /// </summary>
        public PoptlSnapshot() : base()
        {
        }

        /// <summary>
        /// After the snapshot id and poptlId, the parameters follow the Poptl constructor's order
        /// exactly: required values first, then the seven nullable doubles defaulting to null.
        /// </summary>
        public PoptlSnapshot(
            Guid id,
            Guid poptlId,
            AcType acType,
            EngineType engineType,
            SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
            double selectedMaxComputationalWeightInKilograms,
            ForwardCenterOfGravityPositionLimitFlag forwardCenterOfGravityPositionLimitFlag,
            ApproachClimbSpeedFlag approachClimbSpeedFlag,
            LandingClimbSpeedFlag landingClimbSpeedFlag,
            double? thresholdSpeedFactor = null,
            double? approachClimbGrossGradientInPercent = null,
            double? approachClimbSpeedValueInKt = null,
            double? landingClimbGrossGradientInPercent = null,
            double? landingClimbSpeedValueInKt = null,
            double? runwayEndScreenHeightInFeet = null,
            double? dv = null
        ) :
            base(id)
        {
            PoptlId = poptlId;
            AcType = acType;
            EngineType = engineType;
            SelectedMaxComputationalWeightFlag = selectedMaxComputationalWeightFlag;
            SelectedMaxComputationalWeightInKilograms = selectedMaxComputationalWeightInKilograms;
            ForwardCenterOfGravityPositionLimitFlag = forwardCenterOfGravityPositionLimitFlag;

            ApproachClimbSpeedFlag = approachClimbSpeedFlag;
            LandingClimbSpeedFlag = landingClimbSpeedFlag;

            ThresholdSpeedFactor = thresholdSpeedFactor;
            ApproachClimbGrossGradientInPercent = approachClimbGrossGradientInPercent;
            ApproachClimbSpeedValueInKt = approachClimbSpeedValueInKt;
            LandingClimbGrossGradientInPercent = landingClimbGrossGradientInPercent;
            LandingClimbSpeedValueInKt = landingClimbSpeedValueInKt;
            RunwayEndScreenHeightInFeet = runwayEndScreenHeightInFeet;
            Dv = dv;
        }
    }
}
