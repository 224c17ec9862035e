// Stands in for the maker's IxbeRio.RunwayUtils library (runway bearing and wind components).
namespace IxbeRio.RunwayUtils;

public static class RunwayExtensions
{
    /// <summary>
    /// The magnetic bearing a runway identifier stands for: its leading number times ten, so "09L"
    /// gives 90, "27R" 270 and "36" 360.
    /// </summary>
    public static short ToMagneticBearing(this string runwayIdentifier)
    {
        var digits = new string(runwayIdentifier.TakeWhile(char.IsAsciiDigit).Take(2).ToArray());
        return (short)(int.Parse(digits) * 10);
    }

    /// <summary>
    /// The wind component along the runway: windSpeed * cos(windDirection - runwayBearing), with
    /// angles in degrees; positive is headwind, negative tailwind.
    /// </summary>
    public static double GetWindComponent(this short runwayBearing, double windDirection, double windSpeed) =>
        windSpeed * Math.Cos(ToRadians(windDirection - runwayBearing));

    /// <summary>
    /// The wind component across the runway: windSpeed * sin(windDirection - runwayBearing), with
    /// angles in degrees; positive is wind from the right.
    /// </summary>
    public static double GetCrossWindComponent(this short runwayBearing, double windDirection, double windSpeed) =>
        windSpeed * Math.Sin(ToRadians(windDirection - runwayBearing));

    private static double ToRadians(double degrees) => degrees * Math.PI / 180.0;
}
