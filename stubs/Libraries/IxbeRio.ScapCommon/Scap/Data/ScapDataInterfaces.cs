// Stands in for the maker's IxbeRio.ScapCommon library (identity and result interfaces of cases and outputs).
namespace IxbeRio.ScapCommon.Scap.Data;

public interface IHasUniIdentifier
{
    Guid UniIdentifier { get; }
}

public interface IHasAirportId
{
    Guid? AirportId { get; }
}

public interface IHasRunwayId
{
    Guid? RunwayId { get; }
}

public interface IHasQfuId
{
    Guid? QfuId { get; }
}

public interface IHasMaxWeight
{
    double? MaxWeight { get; }
}

public interface IHasErrorMessages
{
    ICollection<string> ErrorMessages { get; set; }
}
