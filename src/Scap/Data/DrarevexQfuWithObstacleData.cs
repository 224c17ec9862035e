using IxbeRio.ScapCommon.Data;

namespace IxbeRio.ScapDrarevex.Scap.Data
{
    /// <summary>
    /// Pairs one runway direction with its obstacle data. Both references may be null.
    /// </summary>
    public class DrarevexQfuWithObstacleData
    {
        /// <summary>
        /// Drarevex Qfu
        /// </summary>
        public DrarevexQfuItem Qfu { get; set; }

        /// <summary>
        /// 障碍物数据
        /// </summary>
        public ObstacleData ObstacleData { get; set; }
    }
}
