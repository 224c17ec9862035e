/*
 * Cache shape for a Poptl, and the type PoptlManager.GetPoptlAsync returns. PoptlSnapshotManager
 * builds it through the object mapper from either a live Poptl or a PoptlSnapshot. It carries
 * their value fields but not the AcType and EngineType pair.
 */
using System;
using Volo.Abp.Caching;
using IxbeRio.ScapDrarevex.Scap;

namespace IxbeRio.ScapDrarevex.Landing.Caching
{
    /// <summary>
    /// Sets the name ABP's distributed cache uses for this item type.
    /// </summary>
    [CacheName("ScapDrarevex:POPTLs")]
    public class PoptlCacheItem
    {
        public Guid Id { get; set; }

        public SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; set; }

        /// <summary>
        /// Non-nullable like its Poptl counterpart, which is a required constructor argument there;
        /// the nullable doubles below may stay null.
        /// </summary>
        public double SelectedMaxComputationalWeightInKilograms { get; set; }

        public ForwardCenterOfGravityPositionLimitFlag ForwardCenterOfGravityPositionLimitFlag { get; set; }

        public double? ThresholdSpeedFactor { get; set; }

        public double? ApproachClimbGrossGradientInPercent { get; set; }

        public ApproachClimbSpeedFlag ApproachClimbSpeedFlag { get; set; }

        public double? ApproachClimbSpeedValueInKt { get; set; }

        public double? LandingClimbGrossGradientInPercent { get; set; }

        public LandingClimbSpeedFlag LandingClimbSpeedFlag { get; set; }

        public double? LandingClimbSpeedValueInKt { get; set; }

        public double? RunwayEndScreenHeightInFeet { get; set; }

        public double? Dv { get; set; }
    }
}
