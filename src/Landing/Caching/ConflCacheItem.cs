/*
 * Cache shape for a Confl, built by ConflSnapshotManager through the domain module's object mapper
 * from either a live Confl or a ConflSnapshot. Unlike both of those, it has no AcType or
 * EngineType property.
 */
using System;
using Volo.Abp.Caching;
using IxbeRio.ScapDrarevex.Scap;

namespace IxbeRio.ScapDrarevex.Landing.Caching
{
    /// <summary>
    /// Sets the name ABP's distributed cache uses for this item type, in place of one derived from
    /// the class name.
    /// </summary>
    [CacheName("ScapDrarevex:CONFLs")]
    public class ConflCacheItem
    {
        public Guid Id { get; set; }

        public ApproachConfiguration ApproachConfiguration { get; set; }

        public LandingConfiguration LandingConfiguration { get; set; }

        public AirConditioning AirConditioning { get; set; }

        public AntiIcing AntiIcing { get; set; }

        public GroundSpoilers GroundSpoilers { get; set; }

        public AntiSkid AntiSkid { get; set; }

        public LandingThrustReverseCredit ThrustReverseCredit { get; set; }

        public LandingLandingGearPosition LandingGearPosition { get; set; }

        public MelLandingGearPosition MelLandingGearPosition { get; set; }

        public LandingAutoBrakes AutoBrakes { get; set; }

        public MelBrake MelBrake { get; set; }
    }
}
