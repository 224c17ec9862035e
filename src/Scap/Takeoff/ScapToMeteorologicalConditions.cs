/*
 * Holds the takeoff temperature, wind and altitude block under the array name XMET. The
 * parameterless constructor captures the current unit system, and every speed, altitude or
 * pressure given in another unit is converted into it once, on entry. Wind limits are stored as
 * non-negative magnitudes. Items 2 and 3 are written through the raw component properties and read
 * through getters that clamp them to those limits while keeping their sign. Altitude holds either
 * pressure altitude or QNH, whichever setter ran last.
 */
using System;
using System.Collections.Generic;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;

namespace IxbeRio.ScapDrarevex.Scap.Takeoff;

public class ScapToMeteorologicalConditions : IHasScapItems, IHasArrayName, IWindComponentsLimitation
{
    protected const string ConstArrayName = "XMET";

    public string ArrayName => ConstArrayName;
    /// <summary>
    /// Captured when the object is built; all later conversions target it.
    /// </summary>
    internal readonly ScapUnit Unit;


    [ScapItem(1, Description = "TEMPERATURE OPTION")]
    public TemperatureOption TemperatureOption { get; protected set; }

    [ScapItemSetter(2)]
    public double WindComponent { get; protected set; }


    /// <summary>
    /// Replaces only the raw component. The limits are left as they are, and the getter clamps the
    /// new value.
    /// </summary>
    public ScapToMeteorologicalConditions SetWindComponent(double windComponent,
        SpeedUnit speedUnit = SpeedUnit.Knot)
    {
        WindComponent =
            windComponent.ConvertFromTo(
                speedUnit,
                Unit.Speed);
        return this;
    }

    public double? MaxHeadWindComponent { get; protected set; }
    public double? MaxTailWindComponent { get; protected set; }

    [ScapItemGetter(
        2,
        Description = "WIND COMPONENT")]
    public double ActualWindComponent
    {
        // Positive values are limited by the head limit and negative ones by the tail limit. With
        // a head limit of 25, 30 becomes 25. With a tail limit of 10, -12 becomes -10. Zero, or
        // any value when the matching limit is null, passes through unchanged.
        get
        {
            switch (WindComponent)
            {
                case > 0:
                    return MaxHeadWindComponent.HasValue && WindComponent > MaxHeadWindComponent.Value
                        ? MaxHeadWindComponent.Value
                        : WindComponent;
                case < 0:
                    return MaxTailWindComponent.HasValue && Math.Abs(WindComponent) > MaxTailWindComponent
                        ? MaxTailWindComponent.Value * -1
                        : WindComponent;
                default:
                    return WindComponent;
            }
        }
    }


    [ScapItemSetter(3)]
    public double CrossWindComponent { get; protected set; }
    public ScapToMeteorologicalConditions SetCrossWindComponent(double crossWindComponent,
        SpeedUnit speedUnit = SpeedUnit.Knot)
    {
        CrossWindComponent = crossWindComponent.ConvertFromTo(speedUnit,Unit.Speed);
        return this;
    }
    public double? MaxCrossWindComponent { get; protected set; }

    [ScapItemGetter(
        3,
        Description = "CROSSWIND COMPONENT")]
    public double ActualCrossWindComponent =>
        MaxCrossWindComponent.HasValue && Math.Abs(CrossWindComponent) > MaxCrossWindComponent.Value
            ? MaxCrossWindComponent.Value * Math.Sign(CrossWindComponent)
            : CrossWindComponent;


    [ScapItem(4, Description = "ALTITUDE OPTION: 0. AIRPORT PRESSURE ALTITUDE 1. QNH")]
    public AltitudeOption AltitudeOption { get; protected set; }

    [ScapItem(5, Description = "ALTITUDE VALUE")]
    public double AltitudeValue { get; protected set; }

    public ScapToMeteorologicalConditions SetAirportPressureAltitude(double pressureAltitude,
        AltitudeUnit unit = AltitudeUnit.Foot)
    {
        // Overwrites any QNH set earlier, since both share the option and value items.
        AltitudeOption = AltitudeOption.AirportPressureAltitude;
        AltitudeValue =
            pressureAltitude.ConvertFromTo(unit, Unit.Altitude);
        return this;
    }

    public ScapToMeteorologicalConditions SetQnh(double qnh, PressureUnit unit = PressureUnit.hPa)
    {
        AltitudeOption = AltitudeOption.Qnh;
        // The value is stored in the unit's pressure unit, while the option marks it as QNH.
        AltitudeValue = qnh.ConvertFromTo(unit, Unit.Pressure);
        return this;
    }

    [ScapItem(6, Description = "TEMPERATURE")]
    public double Temperature { get; protected set; }

    public ScapToMeteorologicalConditions(double temperatureInCelsius, double windComponent,
        double crossWindComponent,
        double? maxHeadWindComponent, double? maxTailWindComponent, double? maxCrossWindComponent,
        SpeedUnit speedUnit = SpeedUnit.Knot)
        : this()
    {
        // Temperature is stored exactly as given, with no unit conversion.
        Temperature = temperatureInCelsius;
        WindComponent = windComponent.ConvertFromTo(speedUnit,Unit.Speed);
        CrossWindComponent = crossWindComponent.ConvertFromTo(speedUnit,Unit.Speed);
        MaxHeadWindComponent = maxHeadWindComponent?.ConvertFromTo(speedUnit,Unit.Speed);
        // A limit supplied as negative is flipped, so -20 is stored as 20 and the getters'
        // magnitude comparisons still hold.
        if (MaxHeadWindComponent < 0) MaxHeadWindComponent *= -1;
        MaxTailWindComponent = maxTailWindComponent?.ConvertFromTo(speedUnit,Unit.Speed);
        if (MaxTailWindComponent < 0) MaxTailWindComponent *= -1;
        MaxCrossWindComponent = maxCrossWindComponent?.ConvertFromTo(speedUnit,Unit.Speed);
        if (MaxCrossWindComponent < 0) MaxCrossWindComponent *= -1;
    }

    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    /// <summary>
    /// The other constructor chains here, so Unit is set before any conversion uses it.
    /// </summary>
    public ScapToMeteorologicalConditions()
    {
        Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
    }
}
