/*
 * Holds the takeoff configuration choices cached under the name ScapDrarevex:CONFs.
 * ConfSnapshotManager fills it from a Conf entity or a ConfSnapshot, and TakeoffManager maps it to
 * ScapToAircraftConfiguration before applying per-aircraft overrides; it has no AcType or
 * EngineType fields.
 */
using System;
using Volo.Abp.Caching;
using IxbeRio.ScapDrarevex.Scap;

namespace IxbeRio.ScapDrarevex.Takeoff.Caching
{
    [CacheName("ScapDrarevex:CONFs")]
    public class ConfCacheItem
    {
        public Guid Id { get; set; }
        public TakeoffConfiguration TakeoffConfiguration { get; set; }
        public AirConditioning AirConditioning { get; set; }
        public AntiIcing AntiIcing { get; set; }
        public AntiSkid AntiSkid { get; set; }
        public TakeoffThrustReverseCredit ThrustReverseCredit { get; set; }
        public MelLandingGearPosition MelLandingGearPosition { get; set; }
        public TakeoffLandingGearPosition LandingGearPosition { get; set; }
        public TakeoffAutoBrakes AutoBrakes { get; set; }
        public MelBrake MelBrake { get; set; }
        public EngineFailure EngineFailure { get; set; }
        public EngineOption EngineOption { get; set; }
    }
}
