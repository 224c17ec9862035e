/*
 * Defines a multi-tenant entity that stores one frozen copy of a takeoff configuration: the
 * aircraft and engine type, the chosen takeoff configuration, and each system setting such as air
 * conditioning, anti-icing, brakes and landing gear. ConfId ties the copy to the entity it was
 * taken from. AnchorTime, UnAnchorTime and ModifierId carry the time window and author that the
 * snapshot interfaces expose. The public constructor fills only the configuration values and
 * ConfId, and leaves those bookkeeping fields at their defaults until their setters are used.
 */
using JetBrains.Annotations;
using System;
using IxbeRio.EntitySnapshot.Anchoring;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapDrarevex.Takeoff
{
    public class ConfSnapshot : Entity<Guid>, IMultiTenant,
        IEntitySnapshot, IHasAnchorTime, IHasUnAnchorTime, IHasModifierId
    {
        /// <summary>
        /// Null marks host data, and ABP's multi-tenancy filter uses this value to limit queries to
        /// the current tenant. Neither constructor sets it.
        /// </summary>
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

        //Below added by snapshot mechanism, new value passed in manager can't change:
        public virtual DateTime AnchorTime { get; set; }
        public virtual DateTime? UnAnchorTime { get; set; }
        public virtual Guid? ModifierId { get; set; }

        //Below added by snapshot mechanism, new value passed in manager can change:

        [AnchorEntityForeignKey]
        public virtual Guid ConfId { get; set; }

        /// <summary>
        /// EF core requirement to use constructor without any parameter
        /// </summary>
        protected ConfSnapshot()
        {

        }

        /// <summary>
        /// The JetBrains [NotNull] marks are static-analysis hints only and do no runtime check, so
        /// every argument is copied as given. TenantId, AnchorTime, UnAnchorTime and ModifierId
        /// keep their default values: null, DateTime.MinValue, null and null.
        /// </summary>
        public ConfSnapshot([NotNull] Guid id
            , [NotNull] Guid confId
            , [NotNull] AcType acType
            , [NotNull] EngineType engineType

            , [NotNull] TakeoffConfiguration takeoffConfiguration

            , [NotNull] AirConditioning airConditioning
            , [NotNull] AntiIcing antiIcing
            , [NotNull] AntiSkid antiSkid

            , [NotNull] TakeoffThrustReverseCredit thrustReverseCredit
            , [NotNull] MelLandingGearPosition melLandingGearPosition
            , [NotNull] TakeoffLandingGearPosition landingGearPosition
            , [NotNull] TakeoffAutoBrakes autoBrakes
            , [NotNull] MelBrake melBrake
            , [NotNull] EngineFailure engineFailure
            , [NotNull] EngineOption engineOption
        ) : base(id)
        {
            ConfId = confId;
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
}
