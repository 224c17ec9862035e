/*
 * Carries the LINPA identification block of a landing case. Aircraft type, engine type and the
 * airport identifier string are serialized elements, and an airport GUID rides along unserialized.
 * The type pair is fixed at construction, and the airport is attached afterwards through the
 * fluent WithAirportIdentification.
 */
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Scap.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapDrarevex.Scap.Landing;

public class ScapLdgCommonLinpa : IHasScapItems, IHasArrayName, IHasScapElements
{
    public string ArrayName => "LINPA";

    [ScapElement("ACTYPE", "\"{0}\"", Description = "AIRCRAFT TYPE")]
    public AcType AcType { get; protected set; }

    [ScapElement("ENGTYP", "\"{0}\"", Description = "ENGINE TYPE")]
    public EngineType EngineType { get; protected set; }

    [ScapElement("APTIDT", "\"{0}\"", Description = "AIRPORT IDENTIFICATION")]
    public string AirportIdentification { get; protected set; }

    /// <summary>
    /// Has no element attribute, so it is carried with the block but not written into it. ScapLdg
    /// reads it as its AirportId.
    /// </summary>
    public Guid? AirportId { get; set; }

    /// <summary>
    /// Rejects a null or blank identifier. It overwrites AirportId even when none is passed, so a
    /// call without a GUID clears an earlier one. Returns the same instance for chaining.
    /// </summary>
    public ScapLdgCommonLinpa WithAirportIdentification(string airportIdentification, Guid? airportId = null)
    {
        Check.NotNullOrWhiteSpace(airportIdentification, nameof(airportIdentification));
        AirportIdentification = airportIdentification;
        AirportId = airportId;
        return this;
    }


    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();


    public ScapLdgCommonLinpa(AcType acType, EngineType engineType)
    {
        AcType = acType;
        EngineType = engineType;
    }

    public ScapLdgCommonLinpa()
    {
    }
}
