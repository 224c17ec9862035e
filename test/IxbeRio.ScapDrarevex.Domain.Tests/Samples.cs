/*
 * Builds domain rows with one aircraft and engine and fixed values for every argument but one or
 * two, so each test sets only the field its filter or comparison reads. Each call creates a new
 * Guid, so rows from repeated calls never clash on their id.
 */
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Landing;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Takeoff;

namespace IxbeRio.ScapDrarevex;

/// <summary>Sample rows for the repository and comparer tests; each varies in the one value a test needs.</summary>
internal static class Samples
{
    /// <summary>
    /// The weight flag is the one the repository filter test varies; weight is a parameter so other
    /// tests can tell rows apart by it.
    /// </summary>
    public static Popt Popt(SelectedMaxComputationalWeightFlag flag = SelectedMaxComputationalWeightFlag.MTOW, double weight = 50000) =>
        new(Guid.NewGuid(), AcType.B737Xwb_800, EngineType.Cfm, V1VrChoice.Configured, V2VsChoice.Both, RunwayEndScreenHeightInFeet.Ft35OrAbove,
            ExtendedSecondSegmentFlag.NotUsed, 0, 0, FixedGrossLevelOffHeightFlag.Fixed, flag, weight, 0,
            ForwardCenterOfGravityPositionLimitFlag.Yes, AlignmentAllowanceLineUpFlag.NotUsed);

    /// <summary>
    /// Configuration is the filtered field; anti-icing is a parameter so another value can be given
    /// while the rest stays fixed.
    /// </summary>
    public static Conf Conf(TakeoffConfiguration configuration = TakeoffConfiguration.Conf1, AntiIcing antiIcing = AntiIcing.Off) =>
        new(Guid.NewGuid(), AcType.B737Xwb_800, EngineType.Cfm, configuration, AirConditioning.On, antiIcing, AntiSkid.Off,
            TakeoffThrustReverseCredit.Max, MelLandingGearPosition.Up, TakeoffLandingGearPosition.Down, TakeoffAutoBrakes.Off, MelBrake.UpTo2,
            EngineFailure.Min, EngineOption.No);

    /// <summary>
    /// dv is passed by name and is null unless a caller gives one.
    /// </summary>
    public static Poptl Poptl(ApproachClimbSpeedFlag approachClimbSpeed = ApproachClimbSpeedFlag.Configured, double? dv = null) =>
        new(Guid.NewGuid(), AcType.B737Xwb_800, EngineType.Cfm, SelectedMaxComputationalWeightFlag.MLW, 60000,
            ForwardCenterOfGravityPositionLimitFlag.NotUsed, approachClimbSpeed, LandingClimbSpeedFlag.Configured, dv: dv);

    /// <summary>
    /// The approach configuration is the filtered field; the brake setting is a parameter so rows
    /// can differ in it alone.
    /// </summary>
    public static Confl Confl(ApproachConfiguration approach = ApproachConfiguration.Normal, MelBrake melBrake = MelBrake.Off) =>
        new(Guid.NewGuid(), AcType.B737Xwb_800, EngineType.Cfm, approach, LandingConfiguration.Flaps40, AirConditioning.On, AntiIcing.Off,
            GroundSpoilers.Automatic, AntiSkid.Off, LandingThrustReverseCredit.Max, LandingLandingGearPosition.Down, MelLandingGearPosition.Up,
            LandingAutoBrakes.Disarm, melBrake);
}
