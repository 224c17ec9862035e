namespace IxbeRio.ScapDrarevex.Scap.Takeoff;

// Enums of the takeoff-only arrays SPIC and FPTD. ScapToSupplementaryDataC casts raw numbers to the
// SPIC parameters, so those numbers are the contract.

/// <summary>Takeoff type: 0 = standard, 1 = approximate (fast), 2 = precise (long computation).</summary>
public enum TakeoffLineParameter
{
    Standard = 0,
    Approximate = 1,
    Precise = 2
}

public enum TakeoffColumnParameter
{
}

public enum TakeoffInfluenceParameter
{
}

public enum FlightPathFlag
{
    StraightLine = 0
}

public enum StartOfTurnFlag
{
    StartOfGroundRun = 0
}

public enum EndOfTurnFlag
{
    EndOfViewTerrainOrAtEndOfInputRunwayDistanceAvail = 0
}
