/*
 * Holds the landing program options written as block "POPTL", where each attributed property fills
 * a numbered item and items 13, 17 and 21 always read 0. Every construction runs the parameterless
 * constructor, which captures the async-local ScapUnit; the full constructor then converts
 * weights, speeds and heights from the caller's units into that ScapUnit. The two public With
 * methods set items 2 and 4 after construction, and each also moves item 36 to name the source it
 * just set. ScapItems starts empty and is skipped by this type's comparer.
 */
using System.Collections.Generic;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;
using ScapItemAttribute = IxbeRio.ScapCommon.Attributes.ScapItemAttribute;
using ScapItemGetterAttribute = IxbeRio.ScapCommon.Attributes.ScapItemGetterAttribute;

namespace IxbeRio.ScapDrarevex.Scap.Landing;

/// <summary>
/// ACCAP加载PO区的数据。
/// </summary>
public class ScapLdgProgramOptions : IHasScapItems, IHasArrayName
{
    /// <summary>
    /// PO区块的名称
    /// </summary>
    protected const string ConstArrayName = "POPTL";

    /// <summary>
    /// 数据计量单位配置。
    /// </summary>
    internal readonly ScapUnit Unit;

    /// <summary>
    /// Instance view of the constant; StaticArrayName below starts from the same value for callers
    /// without an instance.
    /// </summary>
    public string ArrayName => ConstArrayName;

    /// <summary>
    /// SURFACE CONTAMINATION CONDITION
    /// </summary>
    [ScapItem(2, Description = "SURFACE CONTAMINATION CONDITION")]
    public SurfaceContaminationCondition SurfaceContaminationCondition { get; protected set; }

    /// <summary>
    /// Stores the condition and points item 36 at it, returning this for chaining; the last With
    /// call wins, e.g. WithReportedBrakingAction(x).WithSurfaceContaminationCondition(y) keeps x in
    /// item 4 but leaves item 36 on SurfaceContaminationCondition.
    /// </summary>
    public ScapLdgProgramOptions WithSurfaceContaminationCondition(SurfaceContaminationCondition condition)
    {
        SurfaceContaminationCondition = condition;
        // Without this line item 36 would keep its previous or default choice and not match the
        // value just set.
        RunwayConditionChoice = RunwayConditionChoice.SurfaceContaminationCondition;
        return this;
    }

    /// <summary>
    /// REPORTED BRAKING ACTION
    /// </summary>
    [ScapItem(4, Description = "BRAKE ACTION")]
    public ReportedBrakingAction ReportedBrakingAction { get; protected set; } = ReportedBrakingAction.Medium;

    /// <summary>
    /// Counterpart for item 4: the action replaces the Medium default and item 36 switches to
    /// ReportedBrakingAction, while a contamination condition set earlier is kept.
    /// </summary>
    public ScapLdgProgramOptions WithReportedBrakingAction(ReportedBrakingAction action)
    {
        ReportedBrakingAction = action;
        RunwayConditionChoice = RunwayConditionChoice.ReportedBrakingAction;
        return this;
    }

    /// <summary>
    /// SELECTED MAXIMUM COMPUTATIONAL WEIGHT FLAG
    /// </summary>
    [ScapItem(8, Description = "SELECTED MAXIMUM COMPUTATIONAL WEIGHT FLAG")]
    public SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; protected set; }

    /// <summary>
    /// SELECTED MAXIMUM COMPUTATIONAL WEIGHT VALUE
    /// </summary>
    [ScapItem(9, Description = "SELECTED MAXIMUM COMPUTATIONAL WEIGHT VALUE")]
    public double? SelectedMaxComputationalWeight { get; protected set; }

    /// <summary>
    /// FORWARD CENTER OF GRAVITY POSITION LIMIT FLAG
    /// </summary>
    [ScapItem(12, Description = "FORWARD CENTER OF GRAVITY POSITION LIMIT FLAG")]
    public ForwardCenterOfGravityPositionLimitFlag ForwardCenterOfGravityPositionLimitFlag { get; protected set; }

    /// <summary>
    /// THRESHOLD SPEED FLAG
    /// </summary>
    [ScapItemGetter(13, Description = "THRESHOLD SPEED FLAG")]
    public int ThresholdSpeedFlag => 0;

    /// <summary>
    /// THRESHOLD SPEED VALUE
    /// </summary>
    [ScapItem(14, Description = "THRESHOLD SPEED VALUE")]
    public double? ThresholdSpeedValue { get; protected set; }

    /// <summary>
    /// APPROACH CLIMB GROSS GRADIENT FLAG
    /// </summary>
    [ScapItemGetter(17, Description = "APPROACH CLIMB GROSS GRADIENT FLAG")]
    public int ApproachClimbGrossGradientFlag => 0;

    /// <summary>
    /// APPROACH CLIMB GROSS GRADIENT VALUE
    /// </summary>
    [ScapItem(18, Description = "APPROACH CLIMB GROSS GRADIENT VALUE")]
    public double? ApproachClimbGrossGradientValue { get; protected set; }

    /// <summary>
    /// APPROACH CLIMB SPEED FLAG
    /// </summary>
    [ScapItem(19, Description = "APPROACH CLIMB SPEED FLAG")]
    public ApproachClimbSpeedFlag ApproachClimbSpeedFlag { get; protected set; }

    /// <summary>
    /// APPROACH CLIMB SPEED VALUE
    /// </summary>
    [ScapItem(20, Description = "APPROACH CLIMB SPEED VALUE")]
    public double? ApproachClimbSpeedValue { get; protected set; }

    /// <summary>
    /// LANDING CLIMB GROSS GRADIENT FLAG
    /// </summary>
    [ScapItemGetter(21, Description = "LANDING CLIMB GROSS GRADIENT FLAG")]
    public int LandingClimbGrossGradientFlag => 0;

    /// <summary>
    /// LANDING CLIMB GROSS GRADIENT VALUE
    /// </summary>
    [ScapItem(22, Description = "LANDING CLIMB GROSS GRADIENT VALUE")]
    public double? LandingClimbGrossGradientValue { get; protected set; }

    /// <summary>
    /// LANDING CLIMB SPEED FLAG
    /// </summary>
    [ScapItem(23, Description = "LANDING CLIMB SPEED FLAG")]
    public LandingClimbSpeedFlag LandingClimbSpeedFlag { get; protected set; }

    /// <summary>
    /// LANDING CLIMB SPEED VALUE
    /// </summary>
    [ScapItem(24, Description = "LANDING CLIMB SPEED VALUE")]
    public double? LandingClimbSpeedValue { get; protected set; }

    /// <summary>
    /// RUNWAY END SCREEN HEIGHT
    /// </summary>
    [ScapItem(33, Description = "RUNWAY END SCREEN HEIGHT")]
    public double? RunwayEndScreenHeight { get; protected set; }

    /// <summary>
    /// DV
    /// </summary>
    [ScapItem(34, Description = "DV")]
    public double? Dv { get; protected set; }

    /// <summary>
    /// RUNWAY CONDITION CHOICE
    /// </summary>
    [ScapItem(36, Description = "RUNWAY CONDITION CHOICE")]
    public RunwayConditionChoice RunwayConditionChoice { get; protected set; }

    /// <summary>
    /// ACCAP加载PO区的数据。
    /// </summary>
    /// <param name="selectedMaxComputationalWeightFlag">选定的最大计算重量来源设置。</param>
    /// <param name="selectedMaxComputationalWeight">选定的最大计算重量值。</param>
    /// <param name="selectedMaxComputationalWeightUnit">选定的最大计算重量值计量单位。</param>
    /// <param name="forwardCenterOfGravityPositionLimitFlag">前向重心位置限制设置。</param>
    /// <param name="thresholdSpeedValue">跑道门限速度值。</param>
    /// <param name="thresholdSpeedUnit">跑道门限速度计量单位。</param>
    /// <param name="approachClimbGrossGradientValue">进近爬升总梯度值。</param>
    /// <param name="approachClimbSpeedFlag">进近爬升速度设置。</param>
    /// <param name="approachClimbSpeedValue">进近爬升速度值。</param>
    /// <param name="approachClimbSpeedUnit">进近爬升速度计量单位。</param>
    /// <param name="landingClimbGrossGradientValue">落地爬升总梯度值。</param>
    /// <param name="landingClimbSpeedFlag">落地爬升速度设置。</param>
    /// <param name="landingClimbSpeedValue">落地爬升速度值。</param>
    /// <param name="landingClimbSpeedUnit">落地爬升速度计量单位。</param>
    /// <param name="runwayEndScreenHeight">跑道末端上空高度值。</param>
    /// <param name="runwayEndScreenHeightUnit">跑道末端上空高度计量单位。</param>
    public ScapLdgProgramOptions(SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag = SelectedMaxComputationalWeightFlag.FromTheAcftAsDesigned
        , double? selectedMaxComputationalWeight = 50000, WeightUnit selectedMaxComputationalWeightUnit = WeightUnit.Pound
        , ForwardCenterOfGravityPositionLimitFlag forwardCenterOfGravityPositionLimitFlag = ForwardCenterOfGravityPositionLimitFlag.FromTheAcftAsDesigned
        , double? thresholdSpeedValue = default, SpeedUnit thresholdSpeedUnit = SpeedUnit.Knot
        , double? approachClimbGrossGradientValue = 2.1
        , ApproachClimbSpeedFlag approachClimbSpeedFlag = ApproachClimbSpeedFlag.FromTheAircraftAsDesigned
        , double? approachClimbSpeedValue = 1.4, SpeedUnit approachClimbSpeedUnit = SpeedUnit.Knot
        , double? landingClimbGrossGradientValue = 3.2
        , LandingClimbSpeedFlag landingClimbSpeedFlag = LandingClimbSpeedFlag.FromTheAircraftAsDesigned
        , double? landingClimbSpeedValue = 1.23, SpeedUnit landingClimbSpeedUnit = SpeedUnit.Knot
        , double? runwayEndScreenHeight = 0, AltitudeUnit runwayEndScreenHeightUnit = AltitudeUnit.Foot
        , double? dv = default
    ) : this()
    {
        // this() has already set Unit, which each conversion below reads; flags and gradients are
        // copied as given, while weights, speeds and heights are re-expressed from the caller's
        // unit in the matching part of Unit.
        SelectedMaxComputationalWeightFlag = selectedMaxComputationalWeightFlag;
        // ?. keeps a null weight null without converting; by default 50000 is read as pounds and
        // turned into Unit.Weight.
        SelectedMaxComputationalWeight = selectedMaxComputationalWeight?.ConvertFromTo(selectedMaxComputationalWeightUnit, Unit.Weight);
        ForwardCenterOfGravityPositionLimitFlag = forwardCenterOfGravityPositionLimitFlag;
        // Null by default, so item 14 stays empty unless a speed is passed, while item 13 reads 0
        // whatever is set here.
        ThresholdSpeedValue = thresholdSpeedValue?.ConvertFromTo(thresholdSpeedUnit, Unit.Speed);
        // Gradients take no unit: 2.1 by default here and 3.2 for landing climb are stored as
        // passed.
        ApproachClimbGrossGradientValue = approachClimbGrossGradientValue;
        ApproachClimbSpeedFlag = approachClimbSpeedFlag;
        // Read in approachClimbSpeedUnit, knots by default, so the default 1.4 is converted as a
        // speed; the flag in item 19 is set separately and is not checked against it.
        ApproachClimbSpeedValue = approachClimbSpeedValue?.ConvertFromTo(approachClimbSpeedUnit, Unit.Speed);
        LandingClimbGrossGradientValue = landingClimbGrossGradientValue;
        LandingClimbSpeedFlag = landingClimbSpeedFlag;
        // Same pattern as the approach climb speed, with 1.23 as the default value.
        LandingClimbSpeedValue = landingClimbSpeedValue?.ConvertFromTo(landingClimbSpeedUnit, Unit.Speed);
        // Uses the altitude part of Unit; the default is 0 feet.
        RunwayEndScreenHeight = runwayEndScreenHeight?.ConvertFromTo(runwayEndScreenHeightUnit, Unit.Altitude);
        // Dv has no unit parameter and is stored as passed, null by default.
        Dv = dv;
    }

    /// <summary>
    /// Per-instance list that starts empty; the program-options comparer ignores it, so its
    /// contents never make two instances differ.
    /// </summary>
    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    /// <summary>
    /// Used alone it leaves every option at its default: nullable values null, flags and item 36 at
    /// their enum defaults and item 4 at Medium.
    /// </summary>
    public ScapLdgProgramOptions()
    {
        // Captures the ScapUnit current in this async flow; the readonly field fixes that
        // reference for the instance's life, and the full constructor's conversions run against
        // it.
        Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
    }

    /// <summary>
    /// Static copy of the block name for code without an instance, set from ConstArrayName.
    /// </summary>
    internal static string StaticArrayName = ConstArrayName;
}
