// Stands in for the maker's IxbeRio.ScapCommon library (dividable markers).
namespace IxbeRio.ScapCommon.Dividable;

/// <summary>Marker: a case that a batch can be divided by.</summary>
public interface IDividable
{
}

/// <summary>Marker: an option set whose enum options can be tried one by one.</summary>
public interface IHasTryAvailableOptionsEnumDividable
{
}
