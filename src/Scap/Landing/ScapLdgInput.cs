/*
 * Landing request input: the common input plus an optional arrival time and the runway surface
 * contamination condition.
 */
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapCommon.Scap;

namespace IxbeRio.ScapDrarevex.Scap.Landing;

public class ScapLdgInput : ScapCommonInput<AcType, EngineType>
{
    public DateTime? ArrivalTime { get; set; }

    public SurfaceContaminationCondition SurfaceContaminationCondition { get; set; }
}
