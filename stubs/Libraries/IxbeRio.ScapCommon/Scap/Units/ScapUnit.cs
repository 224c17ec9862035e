// Stand-in for the maker's IxbeRio.ScapCommon library: the unit set and its async-local accessor.
namespace IxbeRio.ScapCommon.Scap.Units;

/// <summary>
/// The units the case values are stored and written in.
/// </summary>
public class ScapUnit
{
    public DistanceUnit Distance { get; set; }
    public AltitudeUnit Altitude { get; set; }
    public WeightUnit Weight { get; set; }
    public TimeUnit Time { get; set; }
    public SpeedUnit Speed { get; set; }
    public PressureUnit Pressure { get; set; }
    public TemperatureUnit Temperature { get; set; }

    /// <summary>
    /// Metric set: metres, feet of altitude, kilograms, minutes, knots, hPa, Celsius. A new instance
    /// on each read, so changing it changes no one else's units.
    /// </summary>
    public static ScapUnit Default => new()
    {
        Distance = DistanceUnit.Meter,
        Altitude = AltitudeUnit.Foot,
        Weight = WeightUnit.Kilogram,
        Time = TimeUnit.Minute,
        Speed = SpeedUnit.Knot,
        Pressure = PressureUnit.hPa,
        Temperature = TemperatureUnit.Celsius
    };
}

/// <summary>
/// The ambient unit set: ScapUnit.Default, as nothing changes it.
/// </summary>
public class AsyncLocalScapUnitAccessor
{
    public static AsyncLocalScapUnitAccessor Instance { get; } = new();

    private AsyncLocalScapUnitAccessor()
    {
    }

    public ScapUnit Unit => ScapUnit.Default;
}
