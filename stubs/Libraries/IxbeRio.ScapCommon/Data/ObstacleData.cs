// Stands in for the maker's IxbeRio.ScapCommon library (obstacles beyond a runway end).
namespace IxbeRio.ScapCommon.Data;

/// <summary>The obstacles of one runway direction.</summary>
public class ObstacleData
{
    public List<Obstacle> Obstacles { get; set; } = new();
}

/// <summary>One obstacle: its distance from the runway end in metres and its height in feet.</summary>
public class Obstacle
{
    public double DistanceFromRunwayEndInMeters { get; set; }

    public double HeightInFeet { get; set; }
}
