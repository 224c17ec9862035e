// Stand-in for the maker's IxbeRio.ScapCommon library: conversions between the unit enums.
using IxbeRio.ScapCommon.Scap;

namespace IxbeRio.ScapCommon.Extensions;

/// <summary>
/// value.ConvertFromTo(from, to) gives the value measured in "to"; alias members share a number,
/// so Ft to Foot leaves the value unchanged.
/// </summary>
public static class UnitConversionExtensions
{
    private const double MetresPerFoot = 0.3048;
    private const double KilogramsPerPound = 0.45359237;
    private const double MetresPerSecondPerKnot = 1852.0 / 3600.0;
    private const double HectopascalsPerInchOfMercury = 33.8639;

    public static double ConvertFromTo(this double value, DistanceUnit from, DistanceUnit to) =>
        from == to ? value : value * Metres(from) / Metres(to);

    public static double ConvertFromTo(this double value, AltitudeUnit from, AltitudeUnit to) =>
        from == to ? value : value * Metres(from) / Metres(to);

    public static double ConvertFromTo(this double value, WeightUnit from, WeightUnit to) =>
        from == to ? value : value * Kilograms(from) / Kilograms(to);

    public static double ConvertFromTo(this double value, TimeUnit from, TimeUnit to) =>
        from == to ? value : value * Minutes(from) / Minutes(to);

    public static double ConvertFromTo(this double value, SpeedUnit from, SpeedUnit to) =>
        from == to ? value : value * MetresPerSecond(from) / MetresPerSecond(to);

    public static double ConvertFromTo(this double value, PressureUnit from, PressureUnit to) =>
        from == to ? value : value * Hectopascals(from) / Hectopascals(to);

    public static double ConvertFromTo(this double value, TemperatureUnit from, TemperatureUnit to) =>
        from == to ? value : FromCelsius(ToCelsius(value, from), to);

    private static double Metres(DistanceUnit unit) => unit switch
    {
        DistanceUnit.Meter => 1.0,
        DistanceUnit.Foot => MetresPerFoot,
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, null)
    };

    private static double Metres(AltitudeUnit unit) => unit switch
    {
        AltitudeUnit.Foot => MetresPerFoot,
        AltitudeUnit.Meter => 1.0,
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, null)
    };

    private static double Kilograms(WeightUnit unit) => unit switch
    {
        WeightUnit.Kilogram => 1.0,
        WeightUnit.Pound => KilogramsPerPound,
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, null)
    };

    private static double Minutes(TimeUnit unit) => unit switch
    {
        TimeUnit.Minute => 1.0,
        TimeUnit.Second => 1.0 / 60.0,
        TimeUnit.Hour => 60.0,
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, null)
    };

    private static double MetresPerSecond(SpeedUnit unit) => unit switch
    {
        SpeedUnit.Knot => MetresPerSecondPerKnot,
        SpeedUnit.MeterPerSecond => 1.0,
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, null)
    };

    private static double Hectopascals(PressureUnit unit) => unit switch
    {
        PressureUnit.hPa => 1.0,
        PressureUnit.InHg => HectopascalsPerInchOfMercury,
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, null)
    };

    private static double ToCelsius(double value, TemperatureUnit unit) => unit switch
    {
        TemperatureUnit.Celsius => value,
        TemperatureUnit.Fahrenheit => (value - 32.0) * 5.0 / 9.0,
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, null)
    };

    private static double FromCelsius(double celsius, TemperatureUnit unit) => unit switch
    {
        TemperatureUnit.Celsius => celsius,
        TemperatureUnit.Fahrenheit => celsius * 9.0 / 5.0 + 32.0,
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, null)
    };
}
