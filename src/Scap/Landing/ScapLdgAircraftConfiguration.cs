/*
 * Holds the landing aircraft configuration that is written as the CONFL array. Each setting is an
 * enum tagged with its position in that array, and the values are set only through the
 * constructors.
 */
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Dividable;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapDrarevex.Scap.Landing;

public class ScapLdgAircraftConfiguration : IHasTryAvailableOptionsEnumDividable,
    IHasScapItems, IHasArrayName
{
    /// <summary>
    /// Lets internal code get the CONFL name without an instance. It is initialised from the
    /// constant, so the two stay equal.
    /// </summary>
    internal static string StaticArrayName = ConstArrayName;

    protected const string ConstArrayName = "CONFL";

    public string ArrayName => ConstArrayName;

    /// <summary>
    /// The ScapItem numbers are array positions, not an order. Positions 1, 2, 4, 11, 14, 15 and 17
    /// to 23 are not set by this class.
    /// </summary>
    [ScapItem(3, Description = "APPROACH CONFIGURATION")]
    public ApproachConfiguration ApproachConfiguration { get; protected set; }

    [ScapItem(5, Description = "LANDING CONFIGURATION")]
    public LandingConfiguration LandingConfiguration { get; protected set; }

    [ScapItem(6, Description = "AIR CONDITIONING")]
    public AirConditioning AirConditioning { get; protected set; }

    [ScapItem(7, Description = "ANTI ICING")] public AntiIcing AntiIcing { get; protected set; }

    [ScapItem(8, Description = "GROUND SPOILERS")]
    public GroundSpoilers GroundSpoilers { get; protected set; }

    [ScapItem(9, Description = "ANTI SKID")]
    public AntiSkid AntiSkid { get; protected set; }

    [ScapItem(10, Description = "THRUST REVERSE CREDIT")]
    public LandingThrustReverseCredit ThrustReverseCredit { get; protected set; }

    [ScapItem(12, Description = "LANDING GEAR POSITION")]
    public LandingLandingGearPosition LandingGearPosition { get; protected set; }

    [ScapItem(13, Description = "MEL LANDING GEAR POSITION")]
    public MelLandingGearPosition MelLandingGearPosition { get; protected set; }

    [ScapItem(16, Description = "AUTO BRAKES MODE")]
    public LandingAutoBrakes AutoBrakes { get; protected set; }

    [ScapItem(24, Description = "MEL BRAKE")]
    public MelBrake MelBrake { get; protected set; }


    /// <summary>
    /// Starts empty, and nothing in this class adds to it.
    /// </summary>
    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    /// <summary>
    /// Parameters defaulted with default take the enum's zero member. The others name an explicit
    /// member, such as Flaps40 for the landing configuration.
    /// </summary>
    public ScapLdgAircraftConfiguration(ApproachConfiguration approachConfiguration = ApproachConfiguration.Normal,
        LandingConfiguration landingConfiguration = LandingConfiguration.Flaps40,
        AirConditioning airConditioning = AirConditioning.SingleOperation,
        AntiIcing antiIcing = AntiIcing.Default,
        GroundSpoilers groundSpoilers = GroundSpoilers.Automatic,
        AntiSkid antiSkid = default,
        LandingThrustReverseCredit thrustReverseCredit = LandingThrustReverseCredit.Default,
        LandingLandingGearPosition landingGearPosition = LandingLandingGearPosition.Down,
        MelLandingGearPosition melLandingGearPosition = default,
        LandingAutoBrakes autoBrakes = default,
        MelBrake melBrake = default)
    {
        ApproachConfiguration = approachConfiguration;
        LandingConfiguration = landingConfiguration;
        AirConditioning = airConditioning;
        AntiIcing = antiIcing;
        GroundSpoilers = groundSpoilers;
        AntiSkid = antiSkid;
        ThrustReverseCredit = thrustReverseCredit;
        LandingGearPosition = landingGearPosition;
        MelLandingGearPosition = melLandingGearPosition;
        AutoBrakes = autoBrakes;
        MelBrake = melBrake;
    }

    /// <summary>
    /// A bare new ScapLdgAircraftConfiguration() binds here rather than to the all-optional
    /// constructor. Every setting then stays at its zero member, so, for example, the landing
    /// configuration is not Flaps40.
    /// </summary>
    public ScapLdgAircraftConfiguration()
    {
    }
}
