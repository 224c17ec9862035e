/*
 * Holds one aircraft landing configuration record. It pairs an aircraft type and an engine type
 * with a set of landing-related settings, such as spoilers, anti-skid, brakes, reverse credit and
 * MEL items. As a full-audited aggregate root it carries creation, modification and soft-deletion
 * audit data, and IMultiTenant scopes it by TenantId. ConflManager creates and updates these
 * records and keeps ConflSnapshot copies alongside them.
 */
using System;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap;

namespace IxbeRio.ScapDrarevex.Landing;

/// <summary>
/// Aircraft configuration
/// </summary>
public class Confl : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    /// <summary>
    /// Neither constructor assigns this, so it keeps its default unless set elsewhere.
    /// </summary>
    public virtual Guid? TenantId { get; set; }

    /// <summary>
    /// Together with EngineType this forms the lookup key. ConflManager rejects a second record
    /// with the same pair and never changes either value after creation.
    /// </summary>
    public virtual AcType AcType { get; set; }

    public virtual EngineType EngineType { get; set; }

    public virtual ApproachConfiguration ApproachConfiguration { get; set; }

    public virtual LandingConfiguration LandingConfiguration { get; set; }

    public virtual AirConditioning AirConditioning { get; set; }

    public virtual AntiIcing AntiIcing { get; set; }

    public virtual GroundSpoilers GroundSpoilers { get; set; }

    public virtual AntiSkid AntiSkid { get; set; }

    public virtual LandingThrustReverseCredit ThrustReverseCredit { get; set; }

    public virtual LandingLandingGearPosition LandingGearPosition { get; set; }

    public virtual MelLandingGearPosition MelLandingGearPosition { get; set; }

    public virtual LandingAutoBrakes AutoBrakes { get; set; }

    public virtual MelBrake MelBrake { get; set; }

    #region ----- ctor -----

    /// <summary>
    /// Parameterless constructor for ORM materialization; it leaves every property at its default.
    /// </summary>
    protected Confl() : base()
    {
    }

    /// <summary>
    /// Copies each argument into its property without validation; ConflManager performs the null
    /// checks before calling it.
    /// </summary>
    public Confl(Guid id,
                 AcType acType,
                 EngineType engineType,
                 ApproachConfiguration approachConfiguration,
                 LandingConfiguration landingConfiguration,
                 AirConditioning airConditioning,
                 AntiIcing antiIcing,
                 GroundSpoilers groundSpoilers,
                 AntiSkid antiSkid,
                 LandingThrustReverseCredit thrustReverseCredit,
                 LandingLandingGearPosition landingGearPosition,
                 MelLandingGearPosition melLandingGearPosition,
                 LandingAutoBrakes autoBrakes,
                 MelBrake melBrake) : base(id)
    {
        AcType = acType;
        EngineType = engineType;
        ApproachConfiguration = approachConfiguration;
        LandingConfiguration = landingConfiguration;
        AirConditioning = airConditioning;
        AntiIcing = antiIcing;
        GroundSpoilers = groundSpoilers;
        AntiSkid = antiSkid;
        ThrustReverseCredit = thrustReverseCredit;
        LandingGearPosition = landingGearPosition;
        MelLandingGearPosition = melLandingGearPosition;
        AutoBrakes = autoBrakes;
        MelBrake = melBrake;
    }

    #endregion
}
