// Stands in for the maker's IxbeRio.ScapCommon library (the takeoff obstacle array).
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;

namespace IxbeRio.ScapCommon.Scap.Takeoff;

/// <summary>
/// The "OBSD" array: item 1 is the obstacle count, then each obstacle's distance from the runway
/// end and height, as items 2k and 2k+1 (k from 1), in the ambient units of the moment it is made.
/// With no obstacle it holds no item, so no OBSD array is written.
/// </summary>
public class ScapToObstacleData : IHasScapItems
{
    protected const string ConstArrayName = "OBSD";

    public string ArrayName => ConstArrayName;

    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    public ScapToObstacleData()
    {
    }

    public ScapToObstacleData(IEnumerable<(double DistanceFromRunwayEndInMeters, double HeightInFeet)> obstacles)
    {
        var unit = AsyncLocalScapUnitAccessor.Instance.Unit;
        var list = obstacles.ToList();
        if (list.Count == 0)
            return;

        ScapItems.Add(new ScapItem(1, list.Count));
        for (var k = 0; k < list.Count; k++)
        {
            ScapItems.Add(new ScapItem(2 * k + 2, list[k].DistanceFromRunwayEndInMeters.ConvertFromTo(DistanceUnit.Meter, unit.Distance)));
            ScapItems.Add(new ScapItem(2 * k + 3, list[k].HeightInFeet.ConvertFromTo(AltitudeUnit.Foot, unit.Altitude)));
        }
    }
}
