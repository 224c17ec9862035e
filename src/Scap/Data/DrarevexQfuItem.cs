using System;
using IxbeRio.AirportManagement.AirportInformation;

namespace IxbeRio.ScapDrarevex.Scap.Data;

/// <summary>
/// Runway direction data in fixed units: distances in meters, elevations in feet, slope in percent.
/// Width and LDA are nullable, while TORA, ASDA and TODA are not.
/// </summary>
public class DrarevexQfuItem
{
    /// <summary>
    /// 跑道Id
    /// </summary>
    public Guid? RunwayId { get; set; }

    /// <summary>
    /// Qfu Id
    /// </summary>
    public Guid? QfuId { get; set; }

    /// <summary>
    /// 跑道标识
    /// </summary>
    public string RunwayIdentifier { get; set; }

    /// <summary>
    /// 跑道宽度，以米为单位
    /// </summary>
    public int? WidthInMeters { get; set; }

    /// <summary>
    /// 跑道磁方位
    /// </summary>
    public short? MagneticBearing { get; set; }

    /// <summary>
    /// 跑道标识
    /// </summary>
    public string Ident { get; set; }

    /// <summary>
    /// 可用起飞滑跑距离，以米为单位
    /// </summary>
    public int ToraInMeters { get; set; }

    /// <summary>
    /// 可用加速停止距离，以米为单位
    /// </summary>
    public int AsdaInMeters { get; set; }

    /// <summary>
    /// 可用起飞距离，以米为单位
    /// </summary>
    public int TodaInMeters { get; set; }

    /// <summary>
    /// 着陆可用距离，以米为单位
    /// </summary>
    public int? LdaInMeters { get; set; }

    /// <summary>
    /// 跑道末端标高（英尺）
    /// </summary>
    public double RunwayEndElevationInFeet { get; set; }

    /// <summary>
    /// 跑道门限标高（英尺）
    /// </summary>
    public double ThresholdElevationInFeet { get; set; }
        
    /// <summary>
    /// 跑道坡度（百分比）
    /// </summary>
    public double SlopeInPercent { get; set; }
        
    /// <summary>
    /// 入口角度
    /// </summary>
    public EntryAngle? EntryAngle { get; set; }
}
