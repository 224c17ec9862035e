/*
 * Holds the takeoff performance option settings for one aircraft type and engine type pair as a
 * fully audited, multi-tenant aggregate root. The fields fall into three kinds: required choices
 * and flags, plain doubles whose units are given in their comments, and nullable doubles that are
 * optional and stay null unless given. The public constructor takes every setting at once.
 * PoptManager creates instances through it, rejects a second record for the same pair, and later
 * changes every setting except AcType and EngineType through the setters. The base class supplies
 * the creation, modification and deletion times that the manager reads after saving.
 */
using System;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapDrarevex.Takeoff;

public class Popt : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    /// <summary>
    /// Together with EngineType this identifies the record. The manager looks records up and checks
    /// for duplicates by this pair, and its update path never reassigns either value.
    /// </summary>
    public virtual AcType AcType { get; set; }//1

    public virtual EngineType EngineType { get; set; }//2

    public virtual V1VrChoice V1VrChoice { get; set; }//3

    public virtual V2VsChoice V2VsChoice { get; set; }//4

    public virtual RunwayEndScreenHeightInFeet RunwayEndScreenHeightInFeet { get; set; }//5

    public virtual ExtendedSecondSegmentFlag ExtendedSecondSegmentFlag { get; set; }//6

    /// <summary>
    /// 对准修正单位m
    /// </summary>
    public virtual double AlignmentAllowanceForToraTodaInMeters { get; set; }//7

    /// <summary>
    /// 对准修正单位m
    /// </summary>
    public virtual double AlignmentAllowanceForAsdaInMeters { get; set; }//8

    public virtual FixedGrossLevelOffHeightFlag FixedGrossLevelOffHeightFlag { get; set; }//9

    /// <summary>
    /// 单位英尺ft
    /// </summary>
    public virtual double? LowestLimitGrossLevelOffHeightInFeet { get; set; }//10

    /// <summary>
    /// 选择最大计算重量
    /// </summary>
    public virtual SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; set; }

    /// <summary>
    /// 已选最大计算重量,单位公斤
    /// </summary>
    public virtual double SelectedMaxComputationalWeightInKilograms { get; set; }

    /// <summary>
    /// TOGA时限,单位分钟
    /// </summary>
    public virtual double TogaTimeLimitInMinutes { get; set; }//13

    /// <summary>
    /// 重心限制
    /// </summary>
    public virtual ForwardCenterOfGravityPositionLimitFlag ForwardCenterOfGravityPositionLimitFlag { get; set; }//14

    /// <summary>
    /// 二段航迹的坡度百分比
    /// </summary>
    public virtual double? SecondSegmentGradientInPercent { get; set; }//15

    /// <summary>
    /// TOCS报文对准参数传输
    /// </summary>
    public virtual AlignmentAllowanceLineUpFlag AlignmentAllowanceLineUpFlag { get; set; }//16

    /// <summary>
    /// 指定的推力用于强制执行规定的推力减小速度比率
    /// </summary>
    public virtual double? ThrustReducedOrMaxRatio { get; set; }//17

    /// <summary>
    /// 四段航迹的坡度百分比
    /// </summary>
    public virtual double? FourthSegmentGradientInPercent { get; set; }//18

    /// <summary>
    /// 一段航迹的坡度百分比
    /// </summary>
    public virtual double? FirstSegmentGradientInPercent { get; set; }//19

    /// <summary>
    /// This parameterless constructor lets the persistence layer build instances from stored rows.
    /// It leaves every property at its default value, including null for the optional doubles.
    /// </summary>
    protected Popt()
    {

    }

    /// <summary>
    /// The optional parameters default to null and come last, as C# requires of optional
    /// parameters. Their order differs from the property declarations, so callers passing arguments
    /// by position must follow this list, not the field order.
    /// </summary>
    public Popt(
        Guid id,
        AcType acType,
        EngineType engineType,
        V1VrChoice v1VrChoice,
        V2VsChoice v2VsChoice,
        RunwayEndScreenHeightInFeet runwayEndScreenHeightInFeet,
        ExtendedSecondSegmentFlag extendedSecondSegmentFlag,
        double alignmentAllowanceForToraTodaInMeters,
        double alignmentAllowanceForAsdaInMeters,
        FixedGrossLevelOffHeightFlag fixedGrossLevelOffHeightFlag,
        SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
        double selectedMaxComputationalWeightInKilograms,
        double togaTimeLimitInMinutes,
        ForwardCenterOfGravityPositionLimitFlag forwardCenterOfGravityPositionLimitFlag,
        AlignmentAllowanceLineUpFlag alignmentAllowanceLineUpFlag,
        double? lowestLimitGrossLevelOffHeightInFeet = null,
        double? secondSegmentGradientInPercent = null,
        double? thrustReducedOrMaxRatio = null,
        double? fourthSegmentGradientInPercent = null,
        double? firstSegmentGradientInPercent = null
       ) : base(id)
    {
        // TenantId is not assigned here, so a new instance starts with a null tenant until it is
        // set.
        AcType = acType;
        EngineType = engineType;
        V1VrChoice = v1VrChoice;
        V2VsChoice = v2VsChoice;
        RunwayEndScreenHeightInFeet = runwayEndScreenHeightInFeet;
        ExtendedSecondSegmentFlag = extendedSecondSegmentFlag;
        AlignmentAllowanceForToraTodaInMeters = alignmentAllowanceForToraTodaInMeters;
        AlignmentAllowanceForAsdaInMeters = alignmentAllowanceForAsdaInMeters;
        FixedGrossLevelOffHeightFlag = fixedGrossLevelOffHeightFlag;
        SelectedMaxComputationalWeightFlag = selectedMaxComputationalWeightFlag;
        SelectedMaxComputationalWeightInKilograms = selectedMaxComputationalWeightInKilograms;
        TogaTimeLimitInMinutes = togaTimeLimitInMinutes;
        ForwardCenterOfGravityPositionLimitFlag = forwardCenterOfGravityPositionLimitFlag;
        AlignmentAllowanceLineUpFlag = alignmentAllowanceLineUpFlag;
        // A null here means the setting is absent; for example, calling with no
        // lowestLimitGrossLevelOffHeightInFeet leaves LowestLimitGrossLevelOffHeightInFeet null.
        LowestLimitGrossLevelOffHeightInFeet = lowestLimitGrossLevelOffHeightInFeet;
        SecondSegmentGradientInPercent = secondSegmentGradientInPercent;
        ThrustReducedOrMaxRatio = thrustReducedOrMaxRatio;
        FourthSegmentGradientInPercent = fourthSegmentGradientInPercent;
        FirstSegmentGradientInPercent = firstSegmentGradientInPercent;
    }
}
