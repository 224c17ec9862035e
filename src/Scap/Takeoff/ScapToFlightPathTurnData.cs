/*
 * Holds one turn description for the takeoff flight path: six values tagged as ScapItem 1 to 6
 * under the array name FPTD. NoTurn is a ready-made straight-line default.
 */
using System.Collections.Generic;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapDrarevex.Scap.Takeoff;

public class ScapToFlightPathTurnData : IHasScapItems, IHasArrayName
{
    protected const string ConstArrayName = "FPTD";
    public string ArrayName => ConstArrayName;

    /// <summary>
    /// The flag is not nullable, but every other item is, so a turn may leave any of the remaining
    /// five unset.
    /// </summary>
    [ScapItem(1, Description = "FLIGHT PATH FLAG")]
    public FlightPathFlag FlightPathFlag { get; protected set; }
    [ScapItem(2, Description = "TURN RADIUS OR BANK ANGLE")]
    public double? TurnValue { get; protected set; }

    [ScapItem(3, Description = "START OF TURN FLAG")]
    public StartOfTurnFlag? StartOfTurnFlag { get; protected set; }
    [ScapItem(4, Description = "START OF TURN VALUE")]
    public double? StartOfTurnValue { get; protected set; }
    [ScapItem(5, Description = "END OF TURN FLAG")]
    public EndOfTurnFlag? EndOfTurnFlag { get; protected set; }
    [ScapItem(6, Description = "END OF TURN VALUE")]
    public double? EndOfTurnValue { get; protected set; }
    /// <summary>
    /// Starts empty on every instance, including the shared NoTurn.
    /// </summary>
    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();
    /// <summary>
    /// A single shared object describing a straight line with zero turn values, from the start of
    /// the ground run to the end of the available runway. Setters are protected, so holders cannot
    /// change it through this class.
    /// </summary>
    public static ScapToFlightPathTurnData NoTurn = new()
    {
        FlightPathFlag = Takeoff.FlightPathFlag.StraightLine,

        TurnValue = 0,

        StartOfTurnFlag = Takeoff.StartOfTurnFlag.StartOfGroundRun,

        StartOfTurnValue = 0,

        EndOfTurnFlag = Takeoff.EndOfTurnFlag.EndOfViewTerrainOrAtEndOfInputRunwayDistanceAvail,

        EndOfTurnValue = 0
    };
}
