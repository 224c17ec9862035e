// Stand-in for the maker's IxbeRio.AirportManagement library: the runway entry angle.
namespace IxbeRio.AirportManagement.AirportInformation;

/// <summary>
/// Runway entry angle, written as the ENTRY ANGLE item of the runway data.
/// </summary>
public enum EntryAngle
{
    RWEntry = 0,
    /// <summary>The main (runway-end) entry; the same as RWEntry.</summary>
    Main = RWEntry
}
