/*
 * Holds one runway for block "RWYDL": the identification goes out as element RWYNBR inside double
 * quotes, while elevation, landing distance available and slope fill items 1 to 3. Both
 * constructors capture the async-local ScapUnit first; the full one then rejects a blank
 * identification and converts elevation and distance into that ScapUnit.
 */
using System;
using System.Collections.Generic;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;
using ScapElementAttribute = IxbeRio.ScapCommon.Attributes.ScapElementAttribute;
using ScapItemAttribute = IxbeRio.ScapCommon.Attributes.ScapItemAttribute;
using Volo.Abp;

namespace IxbeRio.ScapDrarevex.Scap.Landing;

/// <summary>
/// ACCAP加载的跑道信息。
/// </summary>
public class ScapLdgRunwayData : IHasScapItems, IHasArrayName, IHasScapElements
{
    /// <summary>
    /// protected internal lets subclasses and this assembly name the block without an instance.
    /// </summary>
    protected internal const string ConstArrayName = "RWYDL";

    internal readonly ScapUnit Unit;

    public string ArrayName => ConstArrayName;
        
    /// <summary>
    /// RUNWAY IDENTIFICATION "\"{0}\""
    /// </summary>
    [ScapElement("RWYNBR", "\"{0}\"", Description = "RUNWAY IDENTIFICATION")]
    public string RunwayIdentification { get; protected set; }

    /// <summary>
    /// ELEVATION
    /// </summary>
    [ScapItem(1, Description = "ELEVATION")]
    public double Elevation { get; protected set; }
        
    /// <summary>
    /// LANDING DISTANCE AVAILABLE
    /// </summary>
    [ScapItem(2, Description = "LANDING DISTANCE AVAILABLE")]
    public double Lda { get; protected set; }
        
    /// <summary>
    /// RUNWAY SLOPE
    /// </summary>
    [ScapItem(3, Description = "RUNWAY SLOPE")]
    public double RunwaySlope { get; protected set; }
        
    /// <summary>
    /// RunwayId and QfuId carry no SCAP attribute and neither constructor sets them, so callers
    /// assign them directly.
    /// </summary>
    public Guid? RunwayId { get; set; }
    public Guid? QfuId { get; set; }

    /// <summary>
    /// ACCAP加载的跑道信息。
    /// </summary>
    /// <param name="runwayIdentification">跑道标识。</param>
    /// <param name="elevation">标高。</param>
    /// <param name="lda">跑道可用距离。</param>
    /// <param name="runwaySlope">跑道坡度。</param>
    /// <param name="distanceUnit">距离计量单位。</param>
    /// <param name="elevationUnit">高度计量单位。</param>
    public ScapLdgRunwayData(string runwayIdentification, double elevation, double lda, double runwaySlope
        , DistanceUnit distanceUnit = DistanceUnit.Meter
        , AltitudeUnit elevationUnit = AltitudeUnit.Foot) : this()
    {
        // Throws for null, empty or whitespace-only input before any property is assigned, e.g. "
        // " fails while "27" passes.
        Check.NotNullOrWhiteSpace(runwayIdentification, nameof(runwayIdentification));

        RunwayIdentification = runwayIdentification;
        // Elevation is read in feet and LDA in meters unless other units are passed; each is
        // re-expressed in the captured Unit.
        Elevation = elevation.ConvertFromTo(elevationUnit, Unit.Altitude);
        Lda = lda.ConvertFromTo(distanceUnit, Unit.Distance);
        // Slope takes no unit and is stored as passed.
        RunwaySlope = runwaySlope;
    }

    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    /// <summary>
    /// Captures the ScapUnit current in this async flow; the full constructor chains here so its
    /// conversions use it.
    /// </summary>
    public ScapLdgRunwayData()
    {
        Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
    }
}
