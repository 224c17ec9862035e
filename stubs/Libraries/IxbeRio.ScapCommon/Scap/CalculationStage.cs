// Stands in for the maker's IxbeRio.ScapCommon library (the stage a calculation is for).
namespace IxbeRio.ScapCommon.Scap;

public enum CalculationStage
{
    Takeoff,
    Landing
}
