/*
 * Persisted, multi-tenant, fully audited aggregate holding one set of landing parameters for an
 * aircraft-type and engine-type pair, and PoptlManager.CreateAsync refuses a second row with the
 * same pair. PoptlManager edits the row in place. PoptlSnapshot repeats its fields for time-based
 * copies, and PoptlCacheItem carries those fields without the pair.
 */
using System;
using Volo.Abp.Domain.Entities.Auditing;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapDrarevex.Landing
{
    /// <summary>
    /// The audited base supplies LastModificationTime and DeletionTime, which PoptlManager reads
    /// after saving an update or a delete.
    /// </summary>
    public class Poptl : FullAuditedAggregateRoot<Guid>, IMultiTenant
    {
        /// <summary>
        /// Not set by either constructor.
        /// </summary>
        public virtual Guid? TenantId { get; set; }

        /// <summary>
        /// Together with EngineType, this identifies the row: PoptlManager checks the pair for
        /// uniqueness on create, and UpdateAsync never changes it.
        /// </summary>
        public virtual AcType AcType { get; set; }

        public virtual EngineType EngineType { get; set; }

        public virtual SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; set; }

        /// <summary>
        /// Required and non-nullable; no range is checked here or in PoptlManager.
        /// </summary>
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
        /// Parameterless constructor for the ORM to materialize rows; being protected, code outside
        /// subclasses must use the full constructor.
        /// </summary>
        protected Poptl() : base()
        {
        }

        /// <summary>
        /// Required values come first and the seven nullable doubles default to null, so a call
        /// with only the required arguments leaves all seven null. PoptlManager.UpdateAsync also
        /// builds a throwaway instance with a fresh id only to compare it against the stored row.
        /// </summary>
        public Poptl(
            Guid id,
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
