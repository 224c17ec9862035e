/*
 * Declares three asynchronous workspace setup steps, each keyed by aircraft type and engine type
 * and each returning a string.
 */
using System.Threading.Tasks;

using IxbeRio.ScapDrarevex.Basis;

using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapDrarevex.Workspace;

public interface IScapWorkspaceManager :
    IDomainService, ITransientDependency
{
    Task<string> PrepareDrarevexDatabaseAsync(AcType acType, EngineType engineType);

    Task<string> PrepareWorkingDirectoryAsync(AcType acType, EngineType engineType);

    Task<string> PrepareDrarevexExecutableAsync(AcType acType, EngineType engineType);
}
