// Stands in for the maker's IxbeRio.ScapCommon library (the input common to takeoff and landing case building).
namespace IxbeRio.ScapCommon.Scap;

/// <summary>Aircraft, airport and weather the cases of one batch are built for.</summary>
public class ScapCommonInput<TAc, TEng>
{
    public TAc AcType { get; set; }

    public TEng EngineType { get; set; }

    /// <summary>Aircraft registration; blank means no per-registration overrides.</summary>
    public string? AcReg { get; set; }

    /// <summary>The time the stored options are read as of; null reads the current ones.</summary>
    public DateTime? Timestamp { get; set; }

    public string AirportIcaoIdentifier { get; set; }

    public Guid? AirportId { get; set; }

    /// <summary>Direction the wind blows from, in degrees.</summary>
    public double WindDirection { get; set; }

    public double WindSpeedInKt { get; set; }

    public double TemperatureInCelsius { get; set; }

    public double QnhInHPa { get; set; }
}
