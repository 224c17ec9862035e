/*
 * Extends the shared input with takeoff-only values: departure time, surface contamination and an
 * optional assumed temperature.
 */
using System;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapCommon.Scap;

namespace IxbeRio.ScapDrarevex.Scap.Takeoff;

public class ScapToInput : ScapCommonInput<AcType, EngineType>
{
    /// <summary>
    /// When left null, ScapToManager fills it from Timestamp or the clock.
    /// </summary>
    public DateTime? DepartureTime { get; set; }
    public SurfaceContaminationCondition SurfaceContaminationCondition { get; set; }
    public double? AssumedTemperatureInCelsius { get; set; }
}
