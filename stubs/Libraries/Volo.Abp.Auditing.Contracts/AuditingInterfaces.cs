// Stand-in for ABP's Volo.Abp.Auditing.Contracts package (not served here): the audit property interfaces.
namespace Volo.Abp.Auditing;

public interface IHasCreationTime
{
    DateTime CreationTime { get; set; }
}

public interface IHasModificationTime
{
    DateTime? LastModificationTime { get; set; }
}

public interface IHasDeletionTime : ISoftDelete
{
    DateTime? DeletionTime { get; set; }
}
