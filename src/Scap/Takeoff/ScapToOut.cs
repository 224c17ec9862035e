/*
 * Holds one takeoff result under the array name CLIMIT: airport, runway, maximum weight and V1, VR
 * and V2, each tagged with a ScapElement key and a "{0}" format. Error messages go through a
 * ScapCollection. The thrust setting and the airport, runway and QFU ids carry no tag.
 */
using System;
using System.Collections.Generic;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Scap.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapDrarevex.Scap.Takeoff;

public class ScapToOut : IHasScapItems, IHasArrayName, IHasScapElements, IScapOut
{
    public string ArrayName => "CLIMIT";
    

    [ScapElement("APTIDT", "{0}")]
    public string AirportIdentification { get; protected set; }

    [ScapElement("RWYNBR", "{0}")]
    public string RunwayIdentification { get; protected set; }
    [ScapElement("MTOW", "{0}")]
    public double? MaxWeight { get; protected set; }

    [ScapElement("V1CAS", "{0}")]
    public double? V1 { get; protected set; }// Calibrated Airspeed

    [ScapElement("VRCAS", "{0}")]
    public double? Vr  // Calibrated Airspeed
    {
        get; protected set;
    } 
    [ScapElement("V2CAS", "{0}")]
    public double? V2 { get; protected set; }// Calibrated Airspeed

    /// <summary>
    /// Not tagged, so it is reachable only through the property.
    /// </summary>
    public double? TakeoffThrustSettingValue { get; protected set; }
    public Guid? AirportId { get; protected set; }
    public Guid? RunwayId { get; protected set; }
    public Guid? QfuId { get; protected set; }
    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    [ScapCollection("ErrorInfo","{0}")]
    public ICollection<string> ErrorMessages { get; set; } = new List<string>();
    
    [ScapElement("MISCLA", "{0}")]
    public Guid UniIdentifier { get; protected set; } = Guid.NewGuid();
}
