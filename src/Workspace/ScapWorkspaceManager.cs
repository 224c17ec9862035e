/*
 * Prepares the local files that the external program needs. These are a working folder, the
 * aircraft data package path and the executable itself. The folder and executable paths are cached
 * in a distributed cache keyed by aircraft type, engine type and user. After every cache hit the
 * manager checks the path on disk; if the path is gone, it drops the entry and runs again.
 * Preparing the executable calls the folder preparation first, so both caches are filled in turn.
 * All folders sit under the machine-wide common application data directory.
 */
using Microsoft.Extensions.Caching.Distributed;
using System;
using System.IO;
using System.Threading.Tasks;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Workspace.Caching;
using Volo.Abp;
using Volo.Abp.Caching;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;
using Volo.Abp.IO;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Users;

namespace IxbeRio.ScapDrarevex.Workspace;

public class ScapWorkspaceManager : DomainService, IScapWorkspaceManager, ITransientDependency
{
    private readonly ICurrentTenant _currentTenant;
    private readonly ICurrentUser _currentUser;
    private readonly IAircraftDatabaseManager _aircraftDatabaseManager;
    private readonly IDistributedCache<ScapWorkingDirectoryCacheItem, ScapWorkingDirectoryCacheKey> _workingDirectoryCache;
    private readonly IDistributedCache<ScapExecutablePathCacheItem, ScapExecutablePathCacheKey> _executablePathCache;

    public ScapWorkspaceManager(ICurrentTenant currentTenant,
        ICurrentUser currentUser,
        IAircraftDatabaseManager aircraftDatabaseManager,
        IDistributedCache<ScapWorkingDirectoryCacheItem, ScapWorkingDirectoryCacheKey> workingDirectoryCache,
        IDistributedCache<ScapExecutablePathCacheItem, ScapExecutablePathCacheKey> executablePathCache)
    {
        _currentTenant = currentTenant;
        _currentUser = currentUser;
        _aircraftDatabaseManager = aircraftDatabaseManager;
        _workingDirectoryCache = workingDirectoryCache;
        _executablePathCache = executablePathCache;
    }

    /// <summary>
    /// Returns a per-tenant, per-user folder under the shared DRAREVEX workspace, cached per
    /// tenant, user, aircraft and engine type.
    /// </summary>
    public async Task<string> PrepareWorkingDirectoryAsync(AcType acType, EngineType engineType)
    {
        // The factory below runs only on a cache miss. The tenant and user come from the ambient
        // context at call time.
        var cacheItem = await _workingDirectoryCache.GetOrAddAsync(
            new ScapWorkingDirectoryCacheKey(acType, engineType, _currentUser.Id),
            async () =>
            {
                var workingDirectory = Path.Combine(PrepareDrarevexCommonDirectory(), "WORKSPACE");
                // Example: tenant id 1f2e…, user id 9a8b… →
                // …/DRAREVEX/WORKSPACE/tenants/1f2e…/9a8b…, with the "N" format giving 32 hex
                // digits and no dashes. The host gets …/WORKSPACE/host instead. With no user id,
                // the tenant or host folder itself is used. The folder does not depend on acType
                // or engineType, so every pair for the same tenant and user resolves to the same
                // folder.
                workingDirectory = !_currentTenant.Id.HasValue ? Path.Combine(workingDirectory, "host") : Path.Combine(workingDirectory, "tenants", _currentTenant.Id.Value.ToString("N"));
                if (_currentUser.Id.HasValue)
                {
                    workingDirectory = Path.Combine(workingDirectory, _currentUser.Id.Value.ToString("N"));
                }

                DirectoryHelper.CreateIfNotExists(workingDirectory);

                return await Task.FromResult(new ScapWorkingDirectoryCacheItem { WorkingDirectory = workingDirectory }).ConfigureAwait(false);
            }).ConfigureAwait(false);

        // A cached path can outlive the folder on disk if the folder is deleted. In that case the
        // entry is removed and the method calls itself to rebuild the path and recreate the
        // folder.
        if (!Directory.Exists(cacheItem.WorkingDirectory))
        {
            await _workingDirectoryCache.RemoveAsync(new ScapWorkingDirectoryCacheKey(acType, engineType, _currentUser.Id)).ConfigureAwait(false);

            return await PrepareWorkingDirectoryAsync(acType, engineType).ConfigureAwait(false);
        }

        return cacheItem.WorkingDirectory;
    }

    /// <summary>
    /// The local path of the enabled aircraft database's data package.
    /// </summary>
    public Task<string> PrepareDrarevexDatabaseAsync(AcType acType, EngineType engineType)
    {
        // Passes the request straight to the aircraft database manager with no caching here.
        return _aircraftDatabaseManager.GetEncodeZipFilePathAsync(acType, engineType);
    }

    /// <summary>
    /// Writes the vendor program into the working folder once and caches its path per tenant, user,
    /// aircraft and engine type.
    /// </summary>
    public async Task<string> PrepareDrarevexExecutableAsync(AcType acType, EngineType engineType)
    {
        var cacheItem = await _executablePathCache.GetOrAddAsync(
            new ScapExecutablePathCacheKey(acType, engineType, _currentUser.Id),
            async () =>
            {
                // This can fill or repair the working folder cache entry as a side effect.
                var workingDirectory = await PrepareWorkingDirectoryAsync(acType, engineType).ConfigureAwait(false);

                var executableFilePath = Path.Combine(workingDirectory, "arj_all_exe_publish.exe");
                // The file name is fixed and the file is written only when absent, so an existing
                // file at this path is reused as it is, without fetching the bytes again.
                if (!File.Exists(executableFilePath))
                {
                    var bytes = await _aircraftDatabaseManager.GetExecutableFileBytesAsync(acType, engineType).ConfigureAwait(false);
                    await File.WriteAllBytesAsync(executableFilePath, bytes).ConfigureAwait(false);
                }

                return new ScapExecutablePathCacheItem { ExecutablePath = executableFilePath };
            }).ConfigureAwait(false);

        // Same self-repair as for the working folder: if the cached file has vanished, the entry
        // is removed and the method runs again. The rerun rewrites the file from the database
        // bytes.
        if (!File.Exists(cacheItem.ExecutablePath))
        {
            await _executablePathCache.RemoveAsync(new ScapExecutablePathCacheKey(acType, engineType, _currentUser.Id)).ConfigureAwait(false);

            return await PrepareDrarevexExecutableAsync(acType, engineType).ConfigureAwait(false);
        }

        return cacheItem.ExecutablePath;
    }

    private string PrepareDrarevexCommonDirectory()
    {
        // SpecialFolder.CommonApplicationData is shared by all users of the machine, for example
        // C:\ProgramData on Windows.
        var workPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DRAREVEX");
        DirectoryHelper.CreateIfNotExists(workPath);
        return workPath;
    }
}
