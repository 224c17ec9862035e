/*
 * Gathers the sections of one takeoff case and derives the weather point that is sent with it. The
 * airport, runway and QFU ids are read through from the common and runway sections. The weather
 * point copies temperature, wind and altitude from the meteorological section.
 */
using System;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Dividable;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Takeoff;
using IxbeRio.ScapCommon.Scap.Units;
using Volo.Abp;

namespace IxbeRio.ScapDrarevex.Scap.Takeoff;

public sealed class ScapTo : IDividable, IScapCaseConvertible, IHasScapProperties, IToTlpPointArr, IHasScapElements,
    IHasUniIdentifier, IHasAirportId, IHasRunwayId, IHasQfuId
{
    public ScapToProgramOptions Popt { get; private set; }
    public ScapToAircraftConfiguration Conf { get; private set; }
    public ScapToMeteorologicalConditions Xmet { get; private set; }
    public ScapToRunwayData Rwyd { get; private set; }
    public ScapToObstacleData Obsd { get; private set; }
    public ScapToCommonTinpa CommonTinpa { get; private set; }
    /// <summary>
    /// Defaults to no turn; neither constructor sets it.
    /// </summary>
    public ScapToFlightPathTurnData Fptd { get; private set; } = ScapToFlightPathTurnData.NoTurn;

    /// <summary>
    /// A new identifier is created for every instance and written in quotes in N format, which is
    /// 32 digits with no hyphens.
    /// </summary>
    [ScapElement("MISCLA", "\"{0:N}\"", Description = "Unique Identifier")]
    public Guid UniIdentifier { get; private set; } = Guid.NewGuid();

    public ScapUnit Unit { get; private set; }

    /// <summary>
    /// These require CommonTinpa and Rwyd to be set; on an instance from the parameterless
    /// constructor both are null.
    /// </summary>
    public Guid? AirportId => CommonTinpa.AirportId;
    public Guid? RunwayId => Rwyd.RunwayId;
    public Guid? QfuId => Rwyd.QfuId;

    public ScapTo(
        ScapToCommonTinpa commonTinpa,
        ScapToProgramOptions popt,
        ScapToAircraftConfiguration conf,
        ScapToMeteorologicalConditions xmet,
        ScapToRunwayData rwyd,
        ScapToObstacleData obsd) : this()
    {
        // Every section must be non-null. Chaining to this() runs first and captures the current
        // unit.
        Check.NotNull(commonTinpa, nameof(commonTinpa));
        Check.NotNull(popt, nameof(popt));
        Check.NotNull(conf, nameof(conf));
        Check.NotNull(xmet, nameof(xmet));
        Check.NotNull(rwyd, nameof(rwyd));
        Check.NotNull(obsd, nameof(obsd));

        CommonTinpa = commonTinpa;
        Popt = popt;
        Conf = conf;
        Xmet = xmet;
        Rwyd = rwyd;
        Obsd = obsd;
    }

    public ScapTo()
    {
        // The unit is read from the async-local accessor when the instance is created, so it keeps
        // the unit that was in effect at that moment.
        Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
    }

    /// <summary>
    /// Xmet must be set; only its temperature, wind and altitude are copied.
    /// </summary>
    public TlpPointArr ToTlpPointArr()
    {
        return new TlpPointArr
        {
            Temperature = Xmet.Temperature,
            WindComponent = Xmet.WindComponent,
            AltitudeValue = Xmet.AltitudeValue
        };
    }
}
