// Stand-in for the maker's IxbeRio.ScapCommon library: conversions between the unit enums.
using IxbeRio.ScapCommon.Scap;

namespace IxbeRio.ScapCommon.Extensions;

/// <summary>
/// value.ConvertFromTo(from, to) gives the value measured in "to"; alias members share a number,
/// so Ft to Foot leaves the value unchanged, as does every conversion of a unit with one member.
/// </summary>
public static class UnitConversionExtensions
{
    private const double KilogramsPerPound = 0.45359237;

    public static double ConvertFromTo(this double value, DistanceUnit from, DistanceUnit to) => value;

    public static double ConvertFromTo(this double value, AltitudeUnit from, AltitudeUnit to) => value;

    public static double ConvertFromTo(this double value, WeightUnit from, WeightUnit to) =>
        from == to ? value : value * Kilograms(from) / Kilograms(to);

    public static double ConvertFromTo(this double value, TimeUnit from, TimeUnit to) => value;

    public static double ConvertFromTo(this double value, SpeedUnit from, SpeedUnit to) => value;

    public static double ConvertFromTo(this double value, PressureUnit from, PressureUnit to) => value;

    private static double Kilograms(WeightUnit unit) => unit switch
    {
        WeightUnit.Kilogram => 1.0,
        WeightUnit.Pound => KilogramsPerPound,
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, null)
    };
}
