namespace IxbeRio.ScapDrarevex.Basis;

/// <summary>
/// Engine type; its name is written as the ENGTYP element of a case.
/// </summary>
public enum EngineType
{
    Cfm = 0
}
