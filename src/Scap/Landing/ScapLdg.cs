/*
 * Bundles the five parts of one landing case (program options, aircraft configuration,
 * meteorological conditions, runway data and the common identification block) and passes through
 * airport, runway and QFU ids from the common and runway parts. The full constructor chains to the
 * parameterless one, so the unit system is read from the async-local accessor before the parts are
 * checked and stored. ToTlpPointArr copies temperature, wind component and altitude value from the
 * meteorological part.
 */
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Dividable;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.Units;
using IxbeRio.ZmvbMissia.Extensions;

namespace IxbeRio.ScapDrarevex.Scap.Landing;

public sealed class ScapLdg : IDividable, IScapCaseConvertible, IHasScapProperties, IToTlpPointArr, IHasScapElements,
    IHasUniIdentifier, IHasAirportId, IHasRunwayId, IHasQfuId
{
    public ScapLdgProgramOptions Poptl { get; private set; }

    public ScapLdgAircraftConfiguration Confl { get; private set; }

    public ScapLdgMeteorologicalConditions Xmetl { get; private set; }

    public ScapLdgRunwayData Rwydl { get; private set; }


    public ScapLdgCommonLinpa CommonLinpa { get; private set; }

    public ScapUnit Unitl { get; private set; }
    public Guid? AirportId => CommonLinpa.AirportId;
    public Guid? RunwayId => Rwydl.RunwayId;
    public Guid? QfuId => Rwydl.QfuId;

    /// <summary>
    /// Every part is required, and a null part is rejected before any property is set.
    /// </summary>
    public ScapLdg(ScapLdgCommonLinpa commonLinpa, ScapLdgProgramOptions poptl, ScapLdgAircraftConfiguration confl, ScapLdgMeteorologicalConditions xmetl, ScapLdgRunwayData rwydl) : this()
    {
        Check.NotNull(commonLinpa, nameof(commonLinpa));
        Check.NotNull(poptl, nameof(poptl));
        Check.NotNull(confl, nameof(confl));
        Check.NotNull(xmetl, nameof(xmetl));
        Check.NotNull(rwydl, nameof(rwydl));


        CommonLinpa = commonLinpa;
        Poptl = poptl;
        Confl = confl;
        Xmetl = xmetl;
        Rwydl = rwydl;
    }

    /// <summary>
    /// Each instance gets a new GUID, written without hyphens through the N format.
    /// </summary>
    [ScapElement("MISCLA", "\"{0:N}\"", Description = "Unique Identifier")]
    public Guid UniIdentifier { get; private set; } = Guid.NewGuid();

    public ScapLdg()
    {
        Unitl = AsyncLocalScapUnitAccessor.Instance.Unit;
    }

    public TlpPointArr ToTlpPointArr() => new()
    {
        Temperature = Xmetl.Temperature,
        WindComponent = Xmetl.WindComponent,
        AltitudeValue = Xmetl.AltitudeValue,
    };
}
