/*
 * Holds one stored copy of a Confl record: the same aircraft type, engine type and landing
 * settings, plus the id of the owning Confl in ConflId. AnchorTime and the nullable UnAnchorTime
 * mark when the copy was anchored and unanchored, and ConflManager unanchors the latest copy when
 * its record is updated or deleted. Unlike Confl, this is a plain entity with no audit base class,
 * so ModifierId is carried as its own property.
 */
using System;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using IxbeRio.EntitySnapshot.Anchoring;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap;

namespace IxbeRio.ScapDrarevex.Landing;

public class ConflSnapshot : Entity<Guid>, IMultiTenant, IEntitySnapshot
{
    public virtual Guid? TenantId { get; set; }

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

    /// <summary>
    /// Neither constructor sets AnchorTime, UnAnchorTime, ModifierId or TenantId; they must be
    /// assigned after construction where needed.
    /// </summary>
    public virtual DateTime AnchorTime { get; set; }

    public virtual DateTime? UnAnchorTime { get; set; }

    public virtual Guid? ModifierId { get; set; }

    /// <summary>
    /// The anchor entity key.
    /// </summary>
    [AnchorEntityForeignKey]
    public virtual Guid ConflId { get; set; }


    #region ----- ctor -----

    /// <summary>
    /// Parameterless constructor for ORM materialization; every property keeps its default.
    /// </summary>
    protected ConflSnapshot() : base()
    {
    }

    /// <summary>
    /// The snapshot's own id and the owning ConflId are separate parameters. The remaining
    /// arguments mirror the Confl constructor in the same order and are copied without validation.
    /// </summary>
    public ConflSnapshot(Guid id, Guid conflId,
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
        ConflId = conflId;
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
