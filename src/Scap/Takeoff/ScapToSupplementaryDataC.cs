/*
 * Holds seven takeoff selection parameters for the SPIC array, at item positions 1 to 7: a line
 * parameter, three column parameters and three influence parameters. Unlike the other takeoff
 * arrays, it captures no unit and converts nothing, because every value is an enum.
 */
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapDrarevex.Scap.Takeoff
{
    public class ScapToSupplementaryDataC : IHasScapItems, IHasArrayName
    {
        /// <summary>
        /// Returned by ArrayName; unlike the other takeoff classes, there is no static copy of it.
        /// </summary>
        protected const string ConstArrayName = "SPIC";

        public string ArrayName => ConstArrayName;

        /// <summary>
        /// 起飞类型  0=标准, 1=近似(快速), 2=硬(得精确, 需要长期计算)
        /// </summary>
        [ScapItem(1, Description = "TAKEOFF LINE PARAMETER")]
        public TakeoffLineParameter TakeoffLineParameter { get; protected set; }

        /// <summary>
        /// 第一个起飞列参数
        /// </summary>
        [ScapItem(2, Description = "TAKEOFF COLUMN PARAMETER 1")]
        public TakeoffColumnParameter TakeoffColumnParameter1 { get; protected set; }

        /// <summary>
        /// 第二个起飞列参数
        /// </summary>
        [ScapItem(3, Description = "TAKEOFF COLUMN PARAMETER 2")]
        public TakeoffColumnParameter TakeoffColumnParameter2 { get; protected set; }

        /// <summary>
        /// 第三个起飞列参数
        /// </summary>
        [ScapItem(4, Description = "TAKEOFF COLUMN PARAMETER 3")]
        public TakeoffColumnParameter TakeoffColumnParameter3 { get; protected set; }

        /// <summary>
        /// 起飞影响项
        /// </summary>
        [ScapItem(5, Description = "TAKEOFF INFLUENCE PARAMETER 1")]
        public TakeoffInfluenceParameter TakeoffInfluenceParameter1 { get; protected set; }

        /// <summary>
        /// 第二个起飞影响项
        /// </summary>
        [ScapItem(6, Description = "TAKEOFF INFLUENCE PARAMETER 2")]
        public TakeoffInfluenceParameter TakeoffInfluenceParameter2 { get; protected set; }

        /// <summary>
        /// 第三个起飞影响项
        /// </summary>
        [ScapItem(7, Description = "TAKEOFF INFLUENCE PARAMETER 3")]
        public TakeoffInfluenceParameter TakeoffInfluenceParameter3 { get; protected set; }

        /// <summary>
        /// Starts empty for each instance; not filled by this class.
        /// </summary>
        public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

        /// <summary>
        /// Defaults are raw numbers cast to the enums. This constructor runs only when at least one
        /// argument is passed; new ScapToSupplementaryDataC() binds to the parameterless overload
        /// instead.
        /// </summary>
        public ScapToSupplementaryDataC(TakeoffLineParameter takeoffLineParameter = 0,
            TakeoffColumnParameter takeoffColumnParameter1 = (TakeoffColumnParameter)4,
            TakeoffColumnParameter takeoffColumnParameter2 = (TakeoffColumnParameter)2,
            TakeoffColumnParameter takeoffColumnParameter3 = 0,
            TakeoffInfluenceParameter takeoffInfluenceParameter1 = (TakeoffInfluenceParameter)1,
            TakeoffInfluenceParameter takeoffInfluenceParameter2 = (TakeoffInfluenceParameter)5,
            TakeoffInfluenceParameter takeoffInfluenceParameter3 = 0)
        {
            this.TakeoffLineParameter = takeoffLineParameter;
            TakeoffColumnParameter1 = takeoffColumnParameter1;
            TakeoffColumnParameter2 = takeoffColumnParameter2;
            TakeoffColumnParameter3 = takeoffColumnParameter3;
            TakeoffInfluenceParameter1 = takeoffInfluenceParameter1;
            TakeoffInfluenceParameter2 = takeoffInfluenceParameter2;
            TakeoffInfluenceParameter3 = takeoffInfluenceParameter3;
        }

        /// <summary>
        /// Leaves all seven parameters at the enum zero value. So column parameter 1 is 0 here but
        /// 4 when the other constructor uses its defaults, for example when called with only
        /// takeoffLineParameter.
        /// </summary>
        public ScapToSupplementaryDataC()
        {
        }
    }
}
