/*
 * Receives one landing result read from the CLIMIL array: airport and runway identifiers, the
 * maximum landing weight as MLW, the MISCLA GUID, and any error messages. Element formats here
 * carry no quotes, unlike the quoted string formats on the input side. Airport, runway and QFU
 * GUIDs have no element attribute.
 */
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Scap.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapDrarevex.Scap.Landing;

public class ScapLdgOut : IHasScapItems,
    IHasArrayName, IHasScapElements, IScapOut, IHasAirportId, IHasRunwayId, IHasQfuId, IHasMaxWeight, IHasErrorMessages,
    IHasUniIdentifier
{
    public string ArrayName => "CLIMIL";

    [ScapElement("APTIDT", "{0}")]
    public string? AirportIdentification { get; protected set; }

    [ScapElement("RWYNBR", "{0}")]
    public string? RunwayIdentification { get; protected set; }

    [ScapElement("MLW", "{0}")] public double? MaxWeight { get; protected set; }

    [ScapElement("MISCLA", "{0}")] public Guid UniIdentifier { get; protected set; }

    public Guid? AirportId { get; protected set; }
    public Guid? RunwayId { get; protected set; }
    public Guid? QfuId { get; protected set; }


    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    /// <summary>
    /// Error lines gather under ErrorInfo. The list starts empty rather than null.
    /// </summary>
    [ScapCollection("ErrorInfo", "{0}")]
    public ICollection<string> ErrorMessages { get; set; } = new List<string>();
}
