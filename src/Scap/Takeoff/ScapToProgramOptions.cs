/*
 * Describes the program-option settings written to the array named POPT, each property tagged with
 * its item position. The parameterless constructor captures the current ScapUnit from the
 * async-local accessor. The full constructor chains to it first, so every length, altitude, weight
 * and time is converted from the caller's unit into that captured unit before it is stored.
 * Ratios, gradients and enum flags are stored as given. The With methods change one setting on the
 * same instance and return it, so they can be chained after construction.
 */
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;

namespace IxbeRio.ScapDrarevex.Scap.Takeoff
{
    /// <summary>
    /// Setters are protected, so values change only through the constructors, the With methods or
    /// subclasses. Obstacle clearance at position 10 has no setter and always reads as the enum's
    /// zero value.
    /// </summary>
    public class ScapToProgramOptions : IHasScapItems, IHasArrayName
    {
        /// <summary>
        /// Shared by the instance ArrayName and the static StaticArrayName, so both report the same
        /// name.
        /// </summary>
        protected const string ConstArrayName = "POPT";

        /// <summary>
        /// Read once per instance. Later With calls convert into this captured unit even if the
        /// ambient unit has changed since construction.
        /// </summary>
        internal readonly ScapUnit Unit;

        public string ArrayName => ConstArrayName;

        /// <summary>
        /// Used alone, this constructor sets only the unit and leaves every option at its type's
        /// default: enums at zero, doubles at 0 and nullable values null.
        /// </summary>
        public ScapToProgramOptions()
        {
            // Must run before any conversion; the parameterised constructor reaches it through
            // this().
            Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
        }

        /// <summary>
        /// V1TYPE 最佳 (0) 或遵循规则 (1) 或 用户范围 (2)
        /// </summary>
        [ScapItem(5, Description = "V1TYPE")]
        public V1VrChoice V1VrChoice { get; protected set; }

        /// <summary>
        /// V2TYPE 最佳 (0) 或遵循规则 (1) 或 用户范围 (2)
        /// </summary>
        [ScapItem(7, Description = "V2TYPE")]
        public V2VsChoice V2VsChoice { get; protected set; }

        /// <summary>
        /// RUNWAY_END_SCREEN_HEIGHT 400/1391/1500/35ft 系数 0 /1 / 2 / 3
        /// </summary>
        [ScapItem(9, Description = "RUNWAY END SCREEN HEIGHT(ft)")]
        public RunwayEndScreenHeightInFeet RunwayEndScreenHeightInFeet { get; protected set; }

        /// <summary>
        /// OBSTACLE_CLEARANCE(FT) 35 or 15
        /// </summary>
        [ScapItemGetter(10, Description = "OBSTACLE CLEARANCE(ft)")]
        public ObstacleClearanceInFeet ObstacleClearanceInFeet => default;

        /// <summary>
        /// EXTENDED_SECOND_SEC_FLAG 0=否 1=是
        /// </summary>
        [ScapItem(11, Description = "EXTENDED SECOND SEGMENT FLAG")]
        public ExtendedSecondSegmentFlag ExtendedSecondSegmentFlag { get; protected set; }

        /// <summary>
        /// ALIGNMENT_ALLOWANCE_TORA_TODA
        /// </summary>
        [ScapItem(12, Description = "ALIGNMENT ALLOWANCE FOR TORA AND TODA")]
        public double AlignmentAllowanceForToraToda { get; protected set; }

        /// <summary>
        /// ALIGNMENT_ALLOWANCE_ASDA
        /// </summary>
        [ScapItem(13, Description = "ALIGNMENT ALLOWANCE FOR ASDA")]
        public double AlignmentAllowanceForAsda { get; protected set; }

        /// <summary>
        /// SURFACE_CONTAMINATION_CONDITION 干 (0) 或湿 (1) 或 冰冻 (2)
        /// </summary>
        [ScapItem(14, Description = "SURFACE CONTAMINATION CONDITION")]
        public SurfaceContaminationCondition SurfaceContaminationCondition { get; protected set; }

        /// <summary>
        /// Overwrites only the surface condition, with no unit conversion, and returns this
        /// instance for chaining.
        /// </summary>
        public ScapToProgramOptions WithSurfaceContaminationCondition(SurfaceContaminationCondition condition)
        {
            SurfaceContaminationCondition = condition;
            return this;
        }

        /// <summary>
        /// FIXED_GROSS_FIXED_LEVEL_OFF_FLAG 坡度计算选项 0=MAX 1=LIMIT 2=FIXED
        /// </summary>
        [ScapItem(18,Description = "FIXED GROSS LEVEL-OFF HEIGHT FLAG (ACC HEIGHT OPTION)")]
        public FixedGrossLevelOffHeightFlag FixedGrossLevelOffHeightFlag { get; protected set; }

        /// <summary>
        /// FIXED_GROSS_LEVEL_OFF_HEIGHT 坡度需要达到的高度(FT)
        /// </summary>
        [ScapItem(19,Description = "LOWEST LIMIT OR FIXED GROSS LEVEL-OFF HEIGHT(ACC HEIGHT VALUE)")]
        public double? LowestLimitGrossLevelOffHeight { get; protected set; }

        /// <summary>
        /// Unlike the constructor, this takes a non-null value, so a previously null height is
        /// always replaced. The value is converted from the given unit into the captured altitude
        /// unit.
        /// </summary>
        public ScapToProgramOptions WithLowestLimitGrossLevelOffHeight(double lowestLimitGrossLevelOffHeight, AltitudeUnit unit)
        {
            LowestLimitGrossLevelOffHeight = lowestLimitGrossLevelOffHeight.ConvertFromTo(unit, Unit.Altitude);
            return this;
        }

        /// <summary>
        /// SELECTED_MAX_WEIGHT_FLAG 0=FRAME, 1=MTOW.LT.,2=MLW.LT
        /// </summary>
        [ScapItem(23,Description = "SELECTED MAXIMUM COMPUTATIONAL WEIGHT FLAG")]
        public SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; protected set; }

        /// <summary>
        /// SELECTED_MAX_WEIGHT_VALUE
        /// </summary>
        [ScapItem(24,Description = "SELECTED MAXIMUM COMPUTATIONAL WEIGHT VALUE")]
        public double? SelectedMaxComputationalWeight { get; protected set; }

        /// <summary>
        /// TIME_LIMIT_TOGA
        /// </summary>
        [ScapItem(26,Description = "TOGA TIME LIMIT")]
        public double TogaTimeLimit { get; protected set; }

        /// <summary>
        /// CG_POSITION_FLAG 重心位置限制 CG POSITION LIMIT 0=否 1=是
        /// </summary>
        [ScapItem(30, Description = "FORWARD CENTER OF GRAVITY POSITION LIMIT FLAG")]
        public ForwardCenterOfGravityPositionLimitFlag ForwardCenterOfGravityPositionLimitFlag { get; protected set; }

        /// <summary>
        /// 2nd_SEG_GRADIENT 最小(2 or 2.1 or 2.41), 如果没有输入或者值无效则不添加(此时根据航空器型号确定)
        /// </summary>
        [ScapItem(33, Description = "2nd SEGMENT GRADIENT VALUE")]
        public double? SecondSegmentGradientValue { get; protected set; }

        /// <summary>
        /// ALIGNMENT_ALLOWANCE_LINE_UP_FLAG 最小阶段的 TORA 和 TODA 限制 0=否, 1=是
        /// </summary>
        [ScapItem(53, Description = "ALIGNMENT ALLOWANCE LINE-UP FLAG")]
        public AlignmentAllowanceLineUpFlag AlignmentAllowanceLineUpFlag { get; protected set; }

        /// <summary>
        /// THRUST_REDUCTION_FCT 最大值 - 0%(1.0), 推力减小最大(0.95), 20%(0.8) 减小(0.541), 24%推力减小(0.535), 28%减小您选择的 N1(0.5) 和 15D/5.25v (0.0)
        /// </summary>
        [ScapItem(54,Description = "THRUST REDUCED OR MAX RATIO")]
        public double? ThrustReducedOrMaxRatio { get; protected set; }

        /// <summary>
        /// 4th_SEG_GRADIENT
        /// </summary>
        [ScapItem(56,Description = "4th SEGMENT GRADIENT VALUE")]
        public double? FourthSegmentGradientValue { get; protected set; }

        /// <summary>
        /// 1st_SEG_GRADIENT
        /// </summary>
        [ScapItem(57,Description = "1st SEGMENT GRADIENT VALUE")]
        public double? FirstSegmentGradientValue { get; protected set; }

        /// <summary>
        /// Scap程序控制选项
        /// </summary>
        /// <param name="v1VrChoice">V1=VR?V1TYPE(最佳（0）或遵循规则（1）或用户范围（2）)</param>
        /// <param name="v2VsChoice">V2=VSTOP?V2TYPE</param>
        /// <param name="runwayEndScreenHeightInFeet">跑道端屏障高度/400/1391/1500/35ft</param>
        /// <param name="extendedSecondSegmentFlag">延长第二段</param>
        /// <param name="alignmentAllowanceForToraToda">跑道滑行 TORA 和 TODA 的准确度</param>
        /// <param name="alignmentAllowanceForAsda">ASDA 的跑道滑行</param>
        /// <param name="alignmentAllowanceUnit">长度单位/m</param>
        /// <param name="fixedGrossLevelOffHeightFlag">加速翻转创建于 最大/最低限制/固定的</param>
        /// <param name="lowestLimitGrossLevelOffHeight">拉升高度/最低限制</param>
        /// <param name="lowestLimitGrossLevelOffHeightUnit">高度单位</param>
        /// <param name="selectedMaxComputationalWeightFlag">选择最大计算权重</param>
        /// <param name="selectedMaxComputationalWeight">权重/最大计算重量</param>
        /// <param name="selectedMaxComputationalWeightUnit">权重单位</param>
        /// <param name="togaTimeLimit">起飞时间限制</param>
        /// <param name="togaTimeLimitUnit">时间单位</param>
        /// <param name="forwardCenterOfGravityPositionLimitFlag">重心位置限制</param>
        /// <param name="secondSegmentGradientValue">第二段梯度</param>
        /// <param name="alignmentAllowanceLineUpFlag">最小阶段的跑道 TORA 和 TODA 标志</param>
        /// <param name="thrustReducedOrMaxRatio">最大值 - 0%(1.0), 推力减小最大(0.95), 20%(0.8) 减小(0.541), 24%推力减小(0.535), 28%减小您选择的 N1(0.5) 和 15D/5.25v (0.0)</param>
        /// <param name="fourthSegmentGradientValue">第四段梯度</param>
        /// <param name="firstSegmentGradientValue">第1段梯度</param>
        public ScapToProgramOptions(V1VrChoice v1VrChoice, V2VsChoice v2VsChoice,
            RunwayEndScreenHeightInFeet runwayEndScreenHeightInFeet = 0,
            ExtendedSecondSegmentFlag extendedSecondSegmentFlag = 0,
            double alignmentAllowanceForToraToda = 16.7,
            double alignmentAllowanceForAsda = 29.3,
            DistanceUnit alignmentAllowanceUnit = DistanceUnit.M,
            FixedGrossLevelOffHeightFlag fixedGrossLevelOffHeightFlag = FixedGrossLevelOffHeightFlag.Fixed,
            double? lowestLimitGrossLevelOffHeight = 400,
            AltitudeUnit lowestLimitGrossLevelOffHeightUnit = AltitudeUnit.Ft,
            SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag = SelectedMaxComputationalWeightFlag.MTOW, double? selectedMaxComputationalWeight = 50000,
            WeightUnit selectedMaxComputationalWeightUnit = WeightUnit.Lbs,
            double togaTimeLimit = 0,
            TimeUnit togaTimeLimitUnit = TimeUnit.min,
            ForwardCenterOfGravityPositionLimitFlag forwardCenterOfGravityPositionLimitFlag = ForwardCenterOfGravityPositionLimitFlag.Yes,
            double? secondSegmentGradientValue = 0,
            AlignmentAllowanceLineUpFlag alignmentAllowanceLineUpFlag = AlignmentAllowanceLineUpFlag.Cancel,
            double? thrustReducedOrMaxRatio = 0,
            double? fourthSegmentGradientValue = 0,
            double? firstSegmentGradientValue = 0)
            : this()
        {
            // The speed-choice flags and the screen-height enum are copied without conversion.
            V1VrChoice = v1VrChoice;
            V2VsChoice = v2VsChoice;
            RunwayEndScreenHeightInFeet = runwayEndScreenHeightInFeet;
            ExtendedSecondSegmentFlag = extendedSecondSegmentFlag;
            // Both alignment allowances share one unit argument. With the defaults, 16.7 and 29.3
            // are read as metres and converted into the captured distance unit.
            AlignmentAllowanceForToraToda = alignmentAllowanceForToraToda.ConvertFromTo(alignmentAllowanceUnit, Unit.Distance);
            AlignmentAllowanceForAsda = alignmentAllowanceForAsda.ConvertFromTo(alignmentAllowanceUnit, Unit.Distance);
            FixedGrossLevelOffHeightFlag = fixedGrossLevelOffHeightFlag;
            // A null height stays null instead of being converted; the default 400 is read as
            // feet.
            LowestLimitGrossLevelOffHeight = lowestLimitGrossLevelOffHeight?.ConvertFromTo(lowestLimitGrossLevelOffHeightUnit, Unit.Altitude);
            SelectedMaxComputationalWeightFlag = selectedMaxComputationalWeightFlag;
            // Same null handling as the level-off height; the default 50000 is read as pounds.
            SelectedMaxComputationalWeight = selectedMaxComputationalWeight?.ConvertFromTo(selectedMaxComputationalWeightUnit, Unit.Weight);
            // Converted from the given TimeUnit, minutes by default, into the captured time unit.
            TogaTimeLimit = togaTimeLimit.ConvertFromTo(togaTimeLimitUnit, Unit.Time);
            ForwardCenterOfGravityPositionLimitFlag = forwardCenterOfGravityPositionLimitFlag;
            // Gradients and the thrust ratio have no unit argument and are copied as given. Their
            // defaults are 0, not null, so a caller must pass null explicitly to leave them unset.
            SecondSegmentGradientValue = secondSegmentGradientValue;
            AlignmentAllowanceLineUpFlag = alignmentAllowanceLineUpFlag;
            ThrustReducedOrMaxRatio = thrustReducedOrMaxRatio;
            FourthSegmentGradientValue = fourthSegmentGradientValue;
            FirstSegmentGradientValue = firstSegmentGradientValue;
        }

        /// <summary>
        /// Starts empty for each instance; nothing in this class adds to it.
        /// </summary>
        public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

        /// <summary>
        /// Lets code read the array name without an instance; it is initialised from the same
        /// constant as ArrayName.
        /// </summary>
        internal static string StaticArrayName = ConstArrayName;
    }
}
