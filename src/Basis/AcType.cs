namespace IxbeRio.ScapDrarevex.Basis;

/// <summary>
/// Aircraft type; its name is written as the ACTYPE element of a case.
/// </summary>
public enum AcType
{
    B737Xwb_800 = 0
}
