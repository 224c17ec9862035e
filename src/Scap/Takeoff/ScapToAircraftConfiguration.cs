/*
 * Holds the aircraft configuration section of a takeoff case as enum properties. Each property is
 * tagged with the item number it occupies in the "CONF" array, for example 3 for the flag
 * configuration and 59 for the engine option. The full constructor has a default for every
 * setting, while the parameterless one leaves each property at its enum's zero value. ScapItems
 * starts empty, and ArrayName always returns the constant.
 */
using System.Collections.Generic;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Dividable;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapDrarevex.Scap.Takeoff;

public class ScapToAircraftConfiguration : IHasTryAvailableOptionsEnumDividable, IHasScapItems
{
    /// <summary>
    /// The constant is a compile-time value, so this static field gets the right name even though
    /// it is declared first. It is not readonly.
    /// </summary>
    internal static string StaticArrayName = ConstArrayName;
    protected const string ConstArrayName = "CONF";

    // ReSharper disable once MemberCanBeProtected.Global
    [ScapItem(3, Description = "TAKEOFF FLAG CONFIGURATION")]
    public TakeoffConfiguration TakeoffConfiguration { get; protected set; }

    // ReSharper disable once MemberCanBeProtected.Global
    [ScapItem(4, Description = "AIR CONDITIONING")]
    public AirConditioning AirConditioning { get; protected set; }

    // ReSharper disable once MemberCanBeProtected.Global
    [ScapItem(5, Description = "ANTI ICING")]
    public AntiIcing AntiIcing { get; protected set; }

    // ReSharper disable once MemberCanBeProtected.Global
    [ScapItem(7, Description = "ANTI SKID")]
    public AntiSkid AntiSkid { get; protected set; }

    // ReSharper disable once MemberCanBeProtected.Global
    [ScapItem(8, Description = "THRUST REVERSE CREDIT")]
    public TakeoffThrustReverseCredit ThrustReverseCredit { get; protected set; }

    // ReSharper disable once MemberCanBeProtected.Global
    [ScapItem(9, Description = "MEL LANDING GEAR POSITION")]
    public MelLandingGearPosition MelLandingGearPosition { get; protected set; }

    // ReSharper disable once MemberCanBeProtected.Global
    [ScapItem(10, Description = "LANDING GEAR POSITION")]
    public TakeoffLandingGearPosition LandingGearPosition { get; protected set; }

    // ReSharper disable once MemberCanBeProtected.Global
    [ScapItem(13, Description = "AUTO BRAKES MODE")]
    public TakeoffAutoBrakes AutoBrakes { get; protected set; }

    // ReSharper disable once MemberCanBeProtected.Global
    [ScapItem(20, Description = "MEL BRAKE")]
    public MelBrake MelBrake { get; protected set; }

    // ReSharper disable once MemberCanBeProtected.Global
    [ScapItem(22, Description = "ENGINE FAILURE")]
    public EngineFailure EngineFailure { get; protected set; }

    // ReSharper disable once MemberCanBeProtected.Global
    [ScapItem(59, Description = "ENGINE OPTION")]
    public EngineOption EngineOption { get; protected set; }

    /// <summary>
    /// The list itself cannot be replaced, but its contents can change; it starts empty.
    /// </summary>
    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();
    public string ArrayName => ConstArrayName;

    /// <summary>
    /// Every argument is optional. A call with no arguments, new ScapToAircraftConfiguration(),
    /// binds to the parameterless overload instead, so it yields zero-valued enums rather than
    /// these defaults. Passing at least one argument selects this overload and fills the rest from
    /// the defaults, for example AirConditioning.On and EngineFailure.EOC.
    /// </summary>
    public ScapToAircraftConfiguration(
        TakeoffConfiguration takeoffConfiguration = TakeoffConfiguration.TakeoffFlagConfigurationClean,
        AirConditioning airConditioning = AirConditioning.On,
        AntiIcing antiIcing = AntiIcing.Off,
        AntiSkid antiSkid = AntiSkid.Off,
        TakeoffThrustReverseCredit thrustReverseCredit = TakeoffThrustReverseCredit.Off,
        MelLandingGearPosition melLandingGearPosition = MelLandingGearPosition.IrrelevantOrNotAuthorized,
        TakeoffLandingGearPosition landingGearPosition = TakeoffLandingGearPosition.Down,
        TakeoffAutoBrakes autoBrakes = TakeoffAutoBrakes.Off,
        MelBrake melBrake = MelBrake.Off,
        EngineFailure engineFailure = EngineFailure.EOC,
        EngineOption engineOption = EngineOption.TakeoffConfig)
    {
        // Each argument is stored as given, and no combination of settings is validated.
        TakeoffConfiguration = takeoffConfiguration;
        AirConditioning = airConditioning;
        AntiIcing = antiIcing;
        AntiSkid = antiSkid;
        ThrustReverseCredit = thrustReverseCredit;
        MelLandingGearPosition = melLandingGearPosition;
        LandingGearPosition = landingGearPosition;
        AutoBrakes = autoBrakes;
        MelBrake = melBrake;
        EngineFailure = engineFailure;
        EngineOption = engineOption;
    }

    /// <summary>
    /// Each property keeps the zero value of its enum type, which may differ from the defaults of
    /// the other constructor.
    /// </summary>
    public ScapToAircraftConfiguration()
    {
    }
}
