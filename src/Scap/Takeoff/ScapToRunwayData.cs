/*
 * Describes one runway for the RWYD array, plus the runway identifier written as the quoted RWYNBR
 * element. The constructor chains to the parameterless one to capture the ambient ScapUnit, then
 * converts elevation and the three lengths into it. WithRunwayDataType switches ASDA and TODA
 * between full lengths and stopway-only lengths by adding or subtracting TORA. That only works if
 * all three lengths share a unit, which the constructor ensures by converting them with one
 * distance unit.
 */
using Volo.Abp;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Takeoff;
using IxbeRio.ScapCommon.Scap.Units;

namespace IxbeRio.ScapDrarevex.Scap.Takeoff
{
    public class ScapToRunwayData : IHasScapItems, IHasArrayName, IHasScapElements
    {
        protected const string ConstArrayName = "RWYD";

        /// <summary>
        /// Captured once at construction; stored elevation and lengths are in this unit.
        /// </summary>
        internal readonly ScapUnit Unit;

        public string ArrayName => ConstArrayName;

        public ScapToRunwayData()
        {
            Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
        }

        //注意下这里Desc的内容，在提取航路时会用到先Desc所赋的值
        /// <summary>
        /// 跑道编号
        /// </summary>
        [ScapElement("RWYNBR", "\"{0}\"", Description = "RUNWAY IDENTIFICATION")]
        public string RunwayIdentification { get; protected set; }

        /// <summary>
        /// 跑道等高线/ft
        /// </summary>
        [ScapItem(1, Description = "ELEVATION")]
        public double Elevation { get; protected set; }

        /// <summary>
        /// RWYD2（包含停止道等），RWYD1不包含
        /// </summary>
        [ScapItem(2, Description = "FLAG FOR RUNWAY LENGTH DATA TYPE")]
        public RunwayDataType DataType { get; protected set; }

        /// <summary>
        /// 转换与 <code>DataType</code> 相反的跑道类型, <code>Tora</code>, <code>Asda</code>, <code>Toda</code> 也会相应转换
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public ScapToRunwayData WithRunwayDataType(RunwayDataType dataType)
        {
            // Returning early keeps a repeated call from adding or subtracting TORA a second time.
            if (dataType == DataType)
                return this;

            switch (dataType)
            {
                // Stopway-only values become full lengths; for example, TORA 3000 and ASDA 200
                // give ASDA 3200, and TODA is handled the same way.
                case RunwayDataType.LengthOfRunway:
                    DataType = dataType;
                    Asda += Tora;
                    Toda += Tora;
                    return this;
                // Full lengths become stopway-only; for example, ASDA 3200 minus TORA 3000 leaves
                // 200.
                case RunwayDataType.LengthOfClearedPavedAreaAndStopway:
                    DataType = dataType;
                    Asda -= Tora;
                    Toda -= Tora;
                    return this;
                // Any other enum value throws before DataType or any length is changed.
                default:
                    throw new ArgumentOutOfRangeException(nameof(dataType), dataType, null);
            }
        }
        /// <summary>
        /// TORA(跑道长度)/ft
        /// </summary>
        [ScapItem(3, Description = "TORA(RUNWAY LENGTH)")]
        public double Tora { get; protected set; }

        /// <summary>
        /// ADSA(停止道)/ft
        /// </summary>
        [ScapItem(4, Description = "ASDA OR STOPWAY LENGTH")]
        public double Asda { get; protected set; }

        /// <summary>
        /// TODA(停止道)/ft
        /// </summary>
        [ScapItem(5, Description = "TODA OR STOPWAY LENGTH")]
        public double Toda { get; protected set; }

        /// <summary>
        /// 跑道斜率
        /// </summary>
        [ScapItem(6, Description = "RUNWAY SLOPE")]
        public double RunwaySlope { get; protected set; }

        /// <summary>
        /// 入口角度
        /// </summary>
        [ScapItem(12, Description = "ENTRY ANGLE")]
        public AirportManagement.AirportInformation.EntryAngle EntryAngle { get; protected set; }

        /// <summary>
        /// 跑道编号
        /// </summary>
        public Guid? RunwayId { get; set; }

        /// <summary>
        /// 跑道道面编号
        /// </summary>
        public Guid? QfuId { get; set; }

        /// <summary>
        /// Scap程序中跑道信息
        /// </summary>
        /// <param name="runwayIdentification">跑道编号</param>
        /// <param name="elevation">跑到等高线</param>
        /// <param name="dataType">跑道类型：RWYD2（包含停止道等），RWYD1不包含</param>
        /// <param name="tora">跑道长度</param>
        /// <param name="asda">停止道长度</param>
        /// <param name="toda">停止道长度</param>
        /// <param name="runwaySlope">跑道斜率</param>
        /// <param name="entryAngle">入口角度</param>
        /// <param name="altitudeUnit">等高线、跑道长度相关高度显示单位</param>
        /// <param name="distanceUnit">跑道长度相关距离单位</param>
        public ScapToRunwayData(string runwayIdentification, double elevation, RunwayDataType dataType,
            double tora, double asda, double toda,
            double runwaySlope, AirportManagement.AirportInformation.EntryAngle entryAngle = AirportManagement.AirportInformation.EntryAngle.RWEntry,
            AltitudeUnit altitudeUnit = AltitudeUnit.Ft, DistanceUnit distanceUnit = DistanceUnit.M)
            : this()
        {
            // ABP's Check throws for a null, empty or whitespace identifier, so construction fails
            // before the remaining properties are set.
            RunwayIdentification = Check.NotNullOrWhiteSpace(runwayIdentification, nameof(runwayIdentification));
            // Converted from the entered unit into the ambient one, as in the program options class.
            Elevation = elevation.ConvertFromTo(altitudeUnit, Unit.Altitude);
            // Stored as given. The constructor does not reinterpret the lengths, so asda and toda
            // must already match this type.
            DataType = dataType;
            // The three lengths use the same distanceUnit, so they stay mutually consistent for
            // WithRunwayDataType.
            Tora = tora.ConvertFromTo(distanceUnit, Unit.Distance);
            Asda = asda.ConvertFromTo(distanceUnit, Unit.Distance);
            Toda = toda.ConvertFromTo(distanceUnit, Unit.Distance);
            // Slope has no unit argument and is copied unconverted; entry angle defaults to
            // RWEntry.
            RunwaySlope = runwaySlope;
            EntryAngle = entryAngle;
        }

        /// <summary>
        /// Starts empty for each instance; nothing here fills it.
        /// </summary>
        public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();
    }

    /// <summary>
    /// Pairs a runway record with an obstacle record. Both properties are public, unvalidated and
    /// null until assigned.
    /// </summary>
    public class ScapToRwydObsdItem
    {
        public ScapToRunwayData Rwyd { get; set; }

        public ScapToObstacleData Obsd { get; set; }
    }
}
