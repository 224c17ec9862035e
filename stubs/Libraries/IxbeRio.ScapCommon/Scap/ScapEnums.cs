// Stand-in for the maker's IxbeRio.ScapCommon library: unit enums and runway data type.
namespace IxbeRio.ScapCommon.Scap;

// Alias members (Meter/M, Foot/Ft/Feet, ...) share a number, so they compare equal and convert alike.

public enum DistanceUnit
{
    Meter = 0,
    M = Meter
}

public enum AltitudeUnit
{
    Foot = 0,
    Ft = Foot,
    Feet = Foot
}

public enum WeightUnit
{
    Kilogram = 0,
    Pound = 1,
    Lbs = Pound
}

public enum TimeUnit
{
    Minute = 0,
    min = Minute
}

public enum SpeedUnit
{
    Knot = 0,
    Kt = Knot
}

public enum PressureUnit
{
    hPa = 0,
    HPa = hPa
}

public enum TemperatureUnit
{
    Celsius = 0,
    CelSius = Celsius,
    Fahrenheit = 1
}

/// <summary>
/// Flag for the runway length data type: RWYD1 (1) gives ASDA and TODA as the stopway and
/// clearway beyond TORA, RWYD2 (2) gives them as whole lengths that include the stopway.
/// </summary>
public enum RunwayDataType
{
    LengthOfClearedPavedAreaAndStopway = 1,
    LengthOfRunway = 2,
    /// <summary>Full TORA/ASDA/TODA as planned for the runway; the same as LengthOfRunway.</summary>
    Planned = LengthOfRunway
}
