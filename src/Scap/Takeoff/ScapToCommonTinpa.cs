/*
 * Holds the common takeoff input section. The aircraft and engine types come from the constructor,
 * and the airport code and optional airport id are set together through a chainable method.
 * ArrayName is always "TINPA", and ScapItems starts empty.
 */
using System;
using System.Collections.Generic;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using Volo.Abp;

namespace IxbeRio.ScapDrarevex.Scap.Takeoff;

public class ScapToCommonTinpa : IHasScapItems, IHasScapElements
{
    /// <summary>
    ///     飞机类型
    /// </summary>
    [ScapElement("ACTYPE", "\"{0}\"", Description = "AIRCRAFT TYPE")]
    public AcType AcType { get; protected set; }

    /// <summary>
    ///     发动机类型
    /// </summary>
    [ScapElement("ENGTYP", "\"{0}\"", Description = "ENGINE TYPE")]
    public EngineType EngineType { get; protected set; }

    [ScapElement("APTIDT", "\"{0}\"", Description = "AIRPORT IDENTIFICATION")]
    public string AirportIdentification { get; protected set; }

    public ScapToCommonTinpa WithAirportIdentification(string airportIdentification, Guid? airportId = null)
    {
        // A blank or whitespace code throws. The id is overwritten even when null is passed, which
        // clears any earlier value.
        Check.NotNullOrWhiteSpace(airportIdentification, nameof(airportIdentification));

        AirportIdentification = airportIdentification;
        AirportId = airportId;

        return this;
    }

    /// <summary>
    /// Unlike the other properties this one has a public setter, so it can change apart from the
    /// airport code.
    /// </summary>
    public Guid? AirportId { get; set; }

    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();
    public string ArrayName => "TINPA";

    public ScapToCommonTinpa(AcType acType, EngineType engineType)
    {
        AcType = acType;
        EngineType = engineType;
    }

    public ScapToCommonTinpa()
    {
    }
}
