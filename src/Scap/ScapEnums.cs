namespace IxbeRio.ScapDrarevex.Scap;

// Option enums of the calculator input (POPT, CONF, XMET, POPTL, CONFL, XMETL arrays). The numbers
// are what the case files carry, so they must not change; alias members share a number.

/// <summary>V1TYPE: optimum (0), follow the rule (1) or user range (2).</summary>
public enum V1VrChoice
{
    Configured = 1
}

/// <summary>V2TYPE: optimum (0), follow the rule (1) or user range (2).</summary>
public enum V2VsChoice
{
    Both = 2
}

/// <summary>RUNWAY END SCREEN HEIGHT: 400/1391/1500/35ft give 0/1/2/3.</summary>
public enum RunwayEndScreenHeightInFeet
{
    Ft35OrAbove = 3
}

/// <summary>OBSTACLE CLEARANCE (ft): 35 or 15.</summary>
public enum ObstacleClearanceInFeet
{
    Ft35 = 0,
    Ft15 = 1
}

/// <summary>EXTENDED SECOND SEGMENT FLAG: 0 = no, 1 = yes.</summary>
public enum ExtendedSecondSegmentFlag
{
    NotUsed = 0
}

/// <summary>SURFACE CONTAMINATION CONDITION: dry (0), wet (1) or icy (2).</summary>
public enum SurfaceContaminationCondition
{
    Dry = 0,
    Wet = 1,
    Icy = 2
}

/// <summary>FIXED GROSS LEVEL-OFF HEIGHT FLAG: 0 = MAX, 1 = LIMIT, 2 = FIXED.</summary>
public enum FixedGrossLevelOffHeightFlag
{
    Max = 0,
    NotConcerned = Max,
    Limit = 1,
    Fixed = 2
}

/// <summary>SELECTED MAXIMUM COMPUTATIONAL WEIGHT FLAG: 0 = FRAME, 1 = MTOW limit, 2 = MLW limit.</summary>
public enum SelectedMaxComputationalWeightFlag
{
    FRAME = 0,
    FromTheAcftAsDesigned = FRAME,
    MTOW = 1,
    Configured = MTOW,
    MLW = 2
}

/// <summary>FORWARD CENTER OF GRAVITY POSITION LIMIT FLAG: 0 = no, 1 = yes.</summary>
public enum ForwardCenterOfGravityPositionLimitFlag
{
    NotUsed = 0,
    FromTheAcftAsDesigned = NotUsed,
    Yes = 1
}

/// <summary>ALIGNMENT ALLOWANCE LINE-UP FLAG (TORA and TODA limit of the minimum phase): 0 = no, 1 = yes.</summary>
public enum AlignmentAllowanceLineUpFlag
{
    NotUsed = 0,
    Cancel = NotUsed
}

public enum TakeoffConfiguration
{
    TakeoffFlagConfigurationClean = 0,
    Conf1 = 1
}

public enum AirConditioning
{
    On = 0,
    SingleOperation = 1
}

/// <summary>Anti-icing: off, engine anti-ice only (PartialOn) or on.</summary>
public enum AntiIcing
{
    Off = 0,
    NA = Off,
    Default = Off,
    PartialOn = 1,
    On = 2,
    SmallHorn = 3
}

public enum AntiSkid
{
    Off = 0
}

public enum TakeoffThrustReverseCredit
{
    Off = 0,
    Max = 1
}

public enum MelLandingGearPosition
{
    IrrelevantOrNotAuthorized = 0,
    Up = 1
}

public enum TakeoffLandingGearPosition
{
    Down = 0
}

public enum TakeoffAutoBrakes
{
    Off = 0,
    Disarm = Off
}

public enum MelBrake
{
    Off = 0,
    UpTo2 = 1
}

public enum EngineFailure
{
    EOC = 0,
    Min = 1
}

public enum EngineOption
{
    No = 0,
    TakeoffConfig = 1
}

public enum ApproachConfiguration
{
    NA = 0,
    Normal = 1,
    Flap1 = 2,
    Flap2 = 3
}

public enum LandingConfiguration
{
    NA = 0,
    Clean = 1,
    Flap = 2,
    Flaps40 = 3
}

public enum GroundSpoilers
{
    Automatic = 0,
    Off1 = 1
}

public enum LandingThrustReverseCredit
{
    Default = 0,
    Max = 1
}

public enum LandingLandingGearPosition
{
    Down = 0
}

public enum LandingAutoBrakes
{
    Disarm = 0
}

public enum ApproachClimbSpeedFlag
{
    FromTheAircraftAsDesigned = 0,
    Configured = 1
}

public enum LandingClimbSpeedFlag
{
    FromTheAircraftAsDesigned = 0,
    Configured = 1
}

public enum ReportedBrakingAction
{
    Medium = 0
}

/// <summary>Which runway condition input the landing case uses: the contamination condition or the reported braking action.</summary>
public enum RunwayConditionChoice
{
    SurfaceContaminationCondition = 0,
    ReportedBrakingAction = 1
}

public enum TemperatureOption
{
}

/// <summary>ALTITUDE OPTION: 0 = airport pressure altitude, 1 = QNH.</summary>
public enum AltitudeOption
{
    AirportPressureAltitude = 0,
    Qnh = 1
}

/// <summary>The array a per-registration override (AdvancedAircraftScapItem) applies to.</summary>
public enum AdvancedScapArrayName
{
    /// <summary>Takeoff program options (POPT).</summary>
    TravelOps = 0,
    /// <summary>Takeoff aircraft configuration (CONF).</summary>
    TakeoffConfiguration = 1,
    /// <summary>Landing program options (POPTL).</summary>
    ScapLdgComputeOptions = 2,
    /// <summary>Landing aircraft configuration (CONFL).</summary>
    ScapLdgAircraftConfiguration = 3
}
