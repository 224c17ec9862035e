// Stands in for the maker's IxbeRio.RunwayUtils library (runway bearing and wind components).
namespace IxbeRio.RunwayUtils;

public static class RunwayExtensions
{
    /// <summary>
    /// The magnetic bearing a runway identifier stands for: its leading number times ten, so "09L"
    /// gives 90, "27R" 270 and "36" 360. A prefix of letters such as "RW" is skipped.
    /// </summary>
    public static short ToMagneticBearing(this string runwayIdentifier)
    {
        ArgumentNullException.ThrowIfNull(runwayIdentifier);

        var text = runwayIdentifier.Trim();
        var start = 0;
        while (start < text.Length && !char.IsAsciiDigit(text[start]))
            start++;
        var end = start;
        while (end < text.Length && end - start < 2 && char.IsAsciiDigit(text[end]))
            end++;

        if (end == start)
            throw new ArgumentException($"'{runwayIdentifier}' has no runway number.", nameof(runwayIdentifier));

        var number = int.Parse(text.AsSpan(start, end - start));
        if (number is < 1 or > 36)
            throw new ArgumentOutOfRangeException(nameof(runwayIdentifier), runwayIdentifier,
                "A runway number is from 01 to 36.");

        return (short)(number * 10);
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
