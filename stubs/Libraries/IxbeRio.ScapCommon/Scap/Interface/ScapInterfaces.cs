// Stands in for the maker's IxbeRio.ScapCommon library (interfaces of the case parts).
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapCommon.Scap.Interface;

/// <summary>Has the name of the calculator array it is written as.</summary>
public interface IHasArrayName
{
    string ArrayName { get; }
}

/// <summary>A case part written as an array; <see cref="ScapItems"/> holds items that replace the attributed ones.</summary>
public interface IHasScapItems : IHasArrayName
{
    ICollection<ScapItem> ScapItems { get; }
}

/// <summary>Marker: has properties marked as named elements.</summary>
public interface IHasScapElements
{
}

/// <summary>Marker: a calculator output read back from a case.</summary>
public interface IScapOut
{
}

/// <summary>Marker: a case made of parts that carry calculator properties.</summary>
public interface IHasScapProperties
{
}

/// <summary>Marker: a case root that ToScapCase turns into a ScapCase.</summary>
public interface IScapCaseConvertible
{
}

/// <summary>Marker: weather conditions whose wind components are capped.</summary>
public interface IWindComponentsLimitation
{
}
