/*
 * Holds the XMETL landing weather inputs: temperature, head or tail wind, crosswind, and an
 * altitude given either as pressure altitude or as QNH. Stored wind values are the raw ones
 * converted to the ambient speed unit. The getters tagged for positions 2 and 3 write them out
 * clamped to optional limits, which the constructor makes non-negative. The unit system is read by
 * the parameterless constructor, which the full constructor chains to, so every conversion here
 * uses it.
 */
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;

namespace IxbeRio.ScapDrarevex.Scap.Landing;

public class ScapLdgMeteorologicalConditions : IHasScapItems, IHasArrayName,
    IWindComponentsLimitation
{
    protected const string ConstArrayName = "XMETL";
    /// <summary>
    /// Read once at construction from the async-local accessor and used by every unit conversion in
    /// this class.
    /// </summary>
    internal readonly ScapUnit Unit;

    public string ArrayName => ConstArrayName;


    [ScapItem(1, Description = "TEMPERATURE OPTION")]
    public TemperatureOption TemperatureOption { get; protected set; }


    /// <summary>
    /// Position 2 is split: this setter holds the raw value, while ActualWindComponent supplies the
    /// clamped value that is written out.
    /// </summary>
    [ScapItemSetter(2)] public double WindComponent { get; protected set; }

    public ScapLdgMeteorologicalConditions SetWindComponent(double windComponent,
        SpeedUnit speedUnit = SpeedUnit.Knot)
    {
        WindComponent = windComponent.ConvertFromTo(speedUnit, Unit.Speed);
        return this;
    }


    /// <summary>
    /// Null means no headwind limit; a value is stored as a magnitude.
    /// </summary>
    public double? MaxHeadWindComponent { get; protected set; }


    public double? MaxTailWindComponent { get; protected set; }


    [ScapItemGetter(2, Description = "WIND COMPONENT")]
    public double ActualWindComponent
    {
        get
        {
            // Positive is headwind and negative is tailwind. With a head limit of 20, 30 gives 20
            // and 12 stays 12. With a tail limit of 10, -15 gives -10. Zero is returned unchanged.
            switch (WindComponent)
            {
                case > 0:
                    return MaxHeadWindComponent switch
                    {
                        null => WindComponent,
                        _ when WindComponent > MaxHeadWindComponent => MaxHeadWindComponent.Value,
                        _ => WindComponent
                    };
                case < 0:
                    return MaxTailWindComponent switch
                    {
                        null => WindComponent,
                        _ when Math.Abs(WindComponent) > MaxTailWindComponent => MaxTailWindComponent.Value * -1,
                        _ => WindComponent
                    };
                default:
                    return WindComponent;
            }
        }
    }

    [ScapItemSetter(3)] public double CrossWindComponent { get; protected set; }

    public ScapLdgMeteorologicalConditions SetCrossWindComponent(double crossWindComponent,
        SpeedUnit speedUnit = SpeedUnit.Knot)
    {
        CrossWindComponent = crossWindComponent.ConvertFromTo(speedUnit, Unit.Speed);
        return this;
    }

    public double? MaxCrossWindComponent { get; protected set; }


    [ScapItemGetter(3, Description = "CROSSWIND COMPONENT")]
    public double ActualCrossWindComponent
    {
        get
        {
            // Keeps the sign and caps the magnitude. With a limit of 15, -25 gives -15 and 9 stays
            // 9.
            return MaxCrossWindComponent switch
            {
                null => CrossWindComponent,
                _ when Math.Abs(CrossWindComponent) > MaxCrossWindComponent.Value => MaxCrossWindComponent.Value *
                                                                                    Math.Sign(CrossWindComponent),
                _ => CrossWindComponent
            };
        }
    }


    [ScapItem(4, Description = "ALTITUDE OPTION: 0. AIRPORT PRESSURE ALTITUDE 1. QNH")]
    public AltitudeOption AltitudeOption { get; protected set; }


    [ScapItem(5, Description = "ALTITUDE VALUE")]
    public double AltitudeValue { get; protected set; }

    /// <summary>
    /// Switches the altitude option, so whichever of this and SetQnh runs last decides what
    /// AltitudeValue means.
    /// </summary>
    public ScapLdgMeteorologicalConditions SetAirportPressureAltitude(double pressureAltitude,
        AltitudeUnit unit = AltitudeUnit.Feet)
    {
        AltitudeOption = AltitudeOption.AirportPressureAltitude;
        AltitudeValue = pressureAltitude.ConvertFromTo(unit, Unit.Altitude);
        return this;
    }

    public ScapLdgMeteorologicalConditions SetQnh(double qnh, PressureUnit unit = PressureUnit.HPa)
    {
        AltitudeOption = AltitudeOption.Qnh;
        // Converted as a pressure into the ambient pressure unit, not as an altitude.
        AltitudeValue = qnh.ConvertFromTo(unit, Unit.Pressure);
        return this;
    }


    [ScapItem(6, Description = "TEMPERATURE")]
    public double Temperature { get; protected set; }


    /// <summary>
    /// Temperature is stored as given in Celsius without conversion, while wind values and limits
    /// are converted from speedUnit.
    /// </summary>
    public ScapLdgMeteorologicalConditions(double temperatureInCelsius, double windComponent, double crossWindComponent,
        double? maxHeadWindComponent, double? maxTailWindComponent, double? maxCrossWindComponent,
        SpeedUnit speedUnit = SpeedUnit.Knot) : this()
    {
        Temperature = temperatureInCelsius;

        WindComponent = windComponent.ConvertFromTo(speedUnit, Unit.Speed);
        CrossWindComponent = crossWindComponent.ConvertFromTo(speedUnit, Unit.Speed);

        MaxHeadWindComponent = maxHeadWindComponent?.ConvertFromTo(speedUnit, Unit.Speed);

        // A negative limit becomes its magnitude, for example -10 becomes 10, because the getters
        // compare limits against positive or absolute values. A null limit fails the comparison
        // and stays null.
        if (MaxHeadWindComponent < 0)
        {
            MaxHeadWindComponent *= -1;
        }

        MaxTailWindComponent = maxTailWindComponent?.ConvertFromTo(speedUnit, Unit.Speed);

        if (MaxTailWindComponent < 0)
        {
            MaxTailWindComponent *= -1;
        }

        MaxCrossWindComponent = maxCrossWindComponent?.ConvertFromTo(speedUnit, Unit.Speed);

        if (MaxCrossWindComponent < 0)
        {
            MaxCrossWindComponent *= -1;
        }
    }


    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    public ScapLdgMeteorologicalConditions()
    {
        Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
    }
}
