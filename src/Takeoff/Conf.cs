/*
 * Defines the takeoff configuration record for one aircraft type and engine type pair. The record
 * is a soft-deletable, fully audited aggregate that is scoped to a tenant. It stores the selected
 * takeoff options: flap configuration, air conditioning, anti-icing, anti-skid, thrust reverse
 * credit, landing gear, brakes, engine failure and engine option. The public constructor needs
 * every option at creation time. The properties stay settable so the manager can change them in
 * place when it updates the record.
 */
using System;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapDrarevex.Takeoff;

public class Conf : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    #region Public Virtual Properties

    public virtual Guid? TenantId { get; set; }

    public virtual AcType AcType { get; set; }

    public virtual EngineType EngineType { get; set; }

    public virtual TakeoffConfiguration TakeoffConfiguration { get; set; }

    public virtual AirConditioning AirConditioning { get; set; }

    public virtual AntiIcing AntiIcing { get; set; }

    public virtual AntiSkid AntiSkid { get; set; }

    public virtual TakeoffThrustReverseCredit ThrustReverseCredit { get; set; }

    public virtual MelLandingGearPosition MelLandingGearPosition { get; set; }

    public virtual TakeoffLandingGearPosition LandingGearPosition { get; set; }

    public virtual TakeoffAutoBrakes AutoBrakes { get; set; }

    public virtual MelBrake MelBrake { get; set; }

    public virtual EngineFailure EngineFailure { get; set; }

    public virtual EngineOption EngineOption { get; set; }

    #endregion

    /// <summary>
    /// This parameterless constructor is protected, so only the persistence layer and subclasses
    /// can create an empty instance.
    /// </summary>
    protected Conf()
    {
    }

    /// <summary>
    /// The constructor does not assign TenantId, so it stays null unless something sets it later.
    /// </summary>
    public Conf(Guid id,
        AcType acType,
        EngineType engineType,
        TakeoffConfiguration takeoffConfiguration,
        AirConditioning airConditioning,
        AntiIcing antiIcing,
        AntiSkid antiSkid,
        TakeoffThrustReverseCredit thrustReverseCredit,
        MelLandingGearPosition melLandingGearPosition,
        TakeoffLandingGearPosition landingGearPosition,
        TakeoffAutoBrakes autoBrakes,
        MelBrake melBrake,
        EngineFailure engineFailure,
        EngineOption engineOption)
        : base(id)
    {
        AcType = acType;
        EngineType = engineType;
        TakeoffConfiguration = takeoffConfiguration;
        AirConditioning = airConditioning;
        AntiIcing = antiIcing;
        AntiSkid = antiSkid;
        ThrustReverseCredit = thrustReverseCredit;
        MelLandingGearPosition = melLandingGearPosition;
        LandingGearPosition = landingGearPosition;
        AutoBrakes = autoBrakes;
        MelBrake = melBrake;
        EngineFailure = engineFailure;
        EngineOption = engineOption;
    }
}
