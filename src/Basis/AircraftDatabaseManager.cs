/*
 * Looks up aircraft database records by AcType and EngineType, matching only enabled ones, and
 * serves their two stored files, an executable and an encoded zip, from a blob container whose
 * blob names join the record id and the file name. Byte requests read straight from the container.
 * GetEncodeZipFilePathAsync instead copies the zip into a local Blobs folder under the
 * machine-wide application data directory and caches that path per type pair. It rewrites the copy
 * when the record changed after it was written or when the file has vanished. Save, delete and
 * exists calls all build names through GetUniqueBlobName, and deletes also remove any local copy.
 * Two disable methods clear IsEnabled in bulk, so FindAsync stops returning those records.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Polly;
using IxbeRio.ScapDrarevex.Basis.Caching;
using IxbeRio.ScapDrarevex.Containers;
using IxbeRio.ZmvbMissia.Extensions;
using IxbeRio.ZmvbMissia.FileBlobStoring;
using Volo.Abp;
using Volo.Abp.BlobStoring;
using Volo.Abp.Caching;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;
using Volo.Abp.IO;

namespace IxbeRio.ScapDrarevex.Basis;

/// <summary>
///     机型数据库领域服务
/// </summary>
public class AircraftDatabaseManager : DomainService, IAircraftDatabaseManager, ITransientDependency
{
    /// <summary>
    /// Holds the record metadata, including the stored file names and the enabled flag that
    /// FindAsync filters on.
    /// </summary>
    private readonly IAircraftDatabaseRepository _aircraftDatabaseRepository;
    /// <summary>
    /// Maps each type pair to a cache item holding the local path of its data package; only
    /// GetEncodeZipFilePathAsync fills and clears it.
    /// </summary>
    private readonly IDistributedCache<AircraftDatabaseCacheItem, FullPathAircraftDatabaseCacheKey> _fullPathAircraftDatabaseCache;
    /// <summary>
    /// Backing store for both files of every record, addressed by the names built in
    /// GetUniqueBlobName.
    /// </summary>
    private readonly IBlobContainer<ScapDrarevexContainer> _blobContainer;
    /// <summary>
    /// Turns a record id and a blob name into a file path under a given root; it is used both for
    /// writing local copies and for deleting them.
    /// </summary>
    private readonly IBlobFilePathCalculator _blobFilePathCalculator;

    public AircraftDatabaseManager(IAircraftDatabaseRepository aircraftDatabaseRepository,
        IDistributedCache<AircraftDatabaseCacheItem, FullPathAircraftDatabaseCacheKey> fullPathAircraftDatabaseCache,
        IBlobContainer<ScapDrarevexContainer> blobContainer,
        IBlobFilePathCalculator blobFilePathCalculator)
    {
        _aircraftDatabaseRepository = aircraftDatabaseRepository;
        _fullPathAircraftDatabaseCache = fullPathAircraftDatabaseCache;
        _blobContainer = blobContainer;
        _blobFilePathCalculator = blobFilePathCalculator;
    }

    /// <summary>
    ///     根据机型和发动机类型查找AircraftDatabase
    /// </summary>
    /// <param name="acType">机型</param>
    /// <param name="engineType">发动机类型</param>
    /// <returns>AircraftDatabase</returns>
    public Task<AircraftDatabase> FindAsync(AcType acType, EngineType engineType)
    {
        // Only enabled records match, so a pair whose records were all disabled yields null, which
        // the callers below turn into error ScapDrarevex:010001.
        return _aircraftDatabaseRepository.FindAsync(x => x.AcType == acType && x.EngineType == engineType && x.IsEnabled);
    }

    /// <summary>
    ///     获取机型数据库可执行文件字节数组
    /// </summary>
    /// <param name="acType">机型</param>
    /// <param name="engineType">发动机类型</param>
    /// <returns>机型数据库可执行文件字节数组</returns>
    public async Task<byte[]> GetExecutableFileBytesAsync(AcType acType, EngineType engineType)
    {
        var aircraftDatabase = await FindAsync(acType, engineType).ConfigureAwait(false);

        if (aircraftDatabase == null)
        {
            // The error carries the display names of both types, so the message can show which
            // pair had no enabled record.
            throw new BusinessException("ScapDrarevex:010001")
                .WithData("acType", acType.DisplayNameOrStringValue())
                .WithData("engineType", engineType.DisplayNameOrStringValue());
        }

        // The blob name is the record id in N format plus the file name kept on the record; the
        // stream is disposed when the method returns.
        await using var stream = await _blobContainer.GetAsync(GetUniqueBlobName(aircraftDatabase.Id, aircraftDatabase.ExecutableFile)).ConfigureAwait(false);

        // Rewinds the stream so GetAllBytesAsync reads the whole blob from its first byte.
        stream.Position = 0;

        return await stream.GetAllBytesAsync().ConfigureAwait(false);
    }

    /// <summary>
    ///     获取机型数据库数据文件字节数组
    /// </summary>
    /// <param name="acType">机型</param>
    /// <param name="engineType">发动机类型</param>
    /// <returns>机型数据库数据文件字节数组</returns>
    public async Task<byte[]> GetEncodeZipFileBytesAsync(AcType acType, EngineType engineType)
    {
        var aircraftDatabase = await FindAsync(acType, engineType).ConfigureAwait(false);

        if (aircraftDatabase == null)
        {
            throw new BusinessException("ScapDrarevex:010001")
                .WithData("acType", acType.DisplayNameOrStringValue())
                .WithData("engineType", engineType.DisplayNameOrStringValue());
        }

        // Same lookup as for the executable, but it reads the record's EncodeZipFile name.
        await using var stream = await _blobContainer.GetAsync(GetUniqueBlobName(aircraftDatabase.Id, aircraftDatabase.EncodeZipFile)).ConfigureAwait(false);

        stream.Position = 0;

        return await stream.GetAllBytesAsync().ConfigureAwait(false);
    }

    /// <summary>
    ///     获取机型数据库数据文件的本地完全路径
    /// </summary>
    /// <param name="acType">机型</param>
    /// <param name="engineType">发动机类型</param>
    /// <returns>机型数据库数据文件的本地完全路径</returns>
    public async Task<string> GetEncodeZipFilePathAsync(AcType acType, EngineType engineType)
    {
        // The cache keeps the local paths per type pair; GetOrSaveDataFile writes a copy only when the local one
        // is older than the record's last change.
        var cacheItem = await _fullPathAircraftDatabaseCache.GetOrAddAsync(new FullPathAircraftDatabaseCacheKey(acType, engineType), async () =>
        {
            // Runs only on a cache miss; if the lookup throws, the exception leaves GetOrAddAsync
            // and nothing is cached for that pair.
            var aircraftDatabase = await FindAsync(acType, engineType).ConfigureAwait(false);

            if (aircraftDatabase == null)
            {
                throw new BusinessException("ScapDrarevex:010001")
                    .WithData("acType", acType.DisplayNameOrStringValue())
                    .WithData("engineType", engineType.DisplayNameOrStringValue());
            }

            // The executable is written by the workspace into the working folder, so only the data package is
            // copied here.
            return new AircraftDatabaseCacheItem
            {
                AcType = acType,
                EngineType = engineType,
                IsEnabled = aircraftDatabase.IsEnabled,
                EncodeZipFile = await GetOrSaveDataFile(aircraftDatabase.Id, aircraftDatabase.EncodeZipFile,
                    aircraftDatabase.LastModificationTime ?? aircraftDatabase.CreationTime).ConfigureAwait(false)
            };
        }).ConfigureAwait(false);

        // A local copy removed after caching is written again.
        if (!File.Exists(cacheItem.EncodeZipFile))
        {
            // Dropping the entry makes the recursive call below run the factory again, and the
            // factory writes a fresh copy because the file is now absent.
            await _fullPathAircraftDatabaseCache.RemoveAsync(new FullPathAircraftDatabaseCacheKey(acType, engineType)).ConfigureAwait(false);

            return await GetEncodeZipFilePathAsync(acType, engineType).ConfigureAwait(false);
        }

        return cacheItem.EncodeZipFile;
    }

    /// <summary>
    ///     移除所有文件
    /// </summary>
    /// <param name="aircraftDatabaseId">机型数据库业务标识</param>
    public async Task RemoveAllBlobsAsync(Guid aircraftDatabaseId)
    {
        // GetAsync throws when the id is unknown, so nothing is deleted for a missing record.
        var aircraftDatabase = await _aircraftDatabaseRepository.GetAsync(aircraftDatabaseId).ConfigureAwait(false);

        // Each file is removed from the container first and then from the local Blobs folder.
        // GetUniqueBlobName throws on a blank name, so a record without an executable name stops
        // here before its data file is touched.
        await _blobContainer.DeleteAsync(GetUniqueBlobName(aircraftDatabaseId, aircraftDatabase.ExecutableFile)).ConfigureAwait(false);

        DeleteIfExists(aircraftDatabaseId, aircraftDatabase.ExecutableFile);

        await _blobContainer.DeleteAsync(GetUniqueBlobName(aircraftDatabaseId, aircraftDatabase.EncodeZipFile)).ConfigureAwait(false);

        DeleteIfExists(aircraftDatabaseId, aircraftDatabase.EncodeZipFile);
    }

    /// <summary>
    ///     保存二进制流
    /// </summary>
    /// <param name="aircraftDatabaseId">机型数据库业务标识</param>
    /// <param name="fileName">文件名</param>
    /// <param name="bytes">二进制数组</param>
    /// <param name="overrideExisting">是否覆盖已经存在的文件内容</param>
    public async Task SaveBlobAsync(Guid aircraftDatabaseId, string fileName, byte[] bytes, bool overrideExisting = false)
    {
        // Both checks run before the name is built; with overrideExisting false, the container
        // does not replace a blob that already has this name.
        Check.NotNullOrWhiteSpace(fileName, nameof(fileName));
        Check.NotNull(bytes, nameof(bytes));

        await _blobContainer.SaveAsync(GetUniqueBlobName(aircraftDatabaseId, fileName), bytes, overrideExisting).ConfigureAwait(false);
    }

    /// <summary>
    ///     删除二进制大对象
    /// </summary>
    /// <param name="aircraftDatabaseId">机型数据库业务标识</param>
    /// <param name="fileName">文件名</param>
    public async Task DeleteBlobAsync(Guid aircraftDatabaseId, string fileName)
    {
        Check.NotNullOrWhiteSpace(fileName, nameof(fileName));

        // The local copy is removed first, then the stored blob.
        DeleteIfExists(aircraftDatabaseId, fileName);

        await _blobContainer.DeleteAsync(GetUniqueBlobName(aircraftDatabaseId, fileName)).ConfigureAwait(false);
    }

    /// <summary>
    ///     判断二进制大对象是否存在
    /// </summary>
    /// <param name="aircraftDatabaseId">机型数据库业务标识</param>
    /// <param name="fileName">文件名</param>
    public Task<bool> BlobExistsAsync(Guid aircraftDatabaseId, string fileName)
    {
        Check.NotNullOrWhiteSpace(fileName, nameof(fileName));

        // Checks only the container, not any local copy.
        return _blobContainer.ExistsAsync(GetUniqueBlobName(aircraftDatabaseId, fileName));
    }

    /// <summary>
    ///     禁用机型数据库
    /// </summary>
    /// <param name="acType">机型</param>
    /// <param name="engineType">发动机类型</param>
    public async Task DisableAircraftDatabases(AcType acType, EngineType engineType)
    {
        // Loads only the records of the pair that are still enabled, so the update touches nothing
        // already disabled.
        var queryable = (await _aircraftDatabaseRepository.GetQueryableAsync().ConfigureAwait(false)).Where(x => x.AcType == acType && x.EngineType == engineType && x.IsEnabled);

        var entities = await AsyncExecuter.ToListAsync(queryable).ConfigureAwait(false);

        // With no match the method returns without a repository call; otherwise every flag is
        // cleared in one UpdateManyAsync.
        if (entities.Any())
        {
            entities.ForEach(item => item.IsEnabled = false);

            await _aircraftDatabaseRepository.UpdateManyAsync(entities).ConfigureAwait(false);
        }
    }

    /// <summary>
    ///     禁用同机型、发动机类型的其他机型数据库
    /// </summary>
    /// <param name="aircraftDatabaseId">机型数据库业务标识</param>
    public async Task DisableOtherAircraftDatabases(Guid aircraftDatabaseId)
    {
        // Loads the record to keep in order to learn its pair; GetAsync throws if the id is
        // unknown.
        var aircraftDatabase = await _aircraftDatabaseRepository.GetAsync(aircraftDatabaseId).ConfigureAwait(false);

        // Matches every other record of the same pair whatever its current flag, and leaves the
        // given record's own flag unchanged.
        var queryable = (await _aircraftDatabaseRepository.GetQueryableAsync().ConfigureAwait(false)).Where(x =>
            x.AcType == aircraftDatabase.AcType && x.EngineType == aircraftDatabase.EngineType &&
            x.Id != aircraftDatabaseId);

        var entities = await AsyncExecuter.ToListAsync(queryable).ConfigureAwait(false);

        if (entities.Any())
        {
            entities.ForEach(item => item.IsEnabled = false);

            await _aircraftDatabaseRepository.UpdateManyAsync(entities).ConfigureAwait(false);
        }
    }

    /// <summary>
    ///     获取文件的完全路径，若文件不存在则创建
    /// </summary>
    /// <param name="aircraftDatabaseId">机型数据库业务标识</param>
    /// <param name="blobName">文件名</param>
    /// <param name="lastModificationTime">上次修改时间</param>
    /// <returns>文件的完全路径</returns>
    private async Task<string> GetOrSaveDataFile(Guid aircraftDatabaseId, string blobName, DateTime lastModificationTime)
    {
        // A blank name yields null instead of a path, and no file is written.
        if (string.IsNullOrWhiteSpace(blobName))
        {
            return null;
        }

        // Local copies live in a Blobs folder inside the shared root, the same tree in which
        // DeleteIfExists computes its paths.
        var directory = PrepareDrarevexCommonDirectory();

        var filePath = _blobFilePathCalculator.Calculate<ScapDrarevexContainer>(aircraftDatabaseId, blobName, Path.Combine(directory, "Blobs"), false);
        var fileDir = Path.GetDirectoryName(filePath);

        // Creates the target folder before writing, since File.Create does not create missing
        // directories.
        if (!string.IsNullOrWhiteSpace(fileDir))
        {
            DirectoryHelper.CreateIfNotExists(fileDir);
            var fileName = Path.GetFileName(filePath);
            filePath = Path.Combine(fileDir, fileName);
        }

        // The local copy is reused only when it was written after the record last changed, falling
        // back to the creation time when the record was never modified. For example, a copy
        // written at 10:05 for a record changed at 10:00 is kept, but a change at 10:10 forces a
        // new download.
        if (File.Exists(filePath) && File.GetLastWriteTime(filePath) > lastModificationTime)
        {
            return filePath;
        }

        // An IOException, such as a file held open elsewhere, is retried twice after waits of 1
        // and then 2 seconds, so up to three attempts are made. Any other exception, or a third
        // IOException, propagates.
        await Policy.Handle<IOException>().WaitAndRetryAsync(2, retryCount => TimeSpan.FromSeconds(retryCount)).ExecuteAsync(async () =>
        {
            await using var stream = await _blobContainer.GetAsync(GetUniqueBlobName(aircraftDatabaseId, blobName)).ConfigureAwait(false);

            // File.Create truncates an existing copy, so a retry or a refresh overwrites the old
            // bytes rather than appending to them.
            var fileStream = File.Create(filePath);
            await using (fileStream.ConfigureAwait(false))
            {
                await stream.CopyToAsync(fileStream).ConfigureAwait(false);
            }
        }).ConfigureAwait(false);

        return filePath;
    }

    private void DeleteIfExists(Guid aircraftDatabaseId, string blobName)
    {
        // A blank name means the record has no such file, so there is nothing to delete.
        if (blobName.IsNullOrWhiteSpace())
        {
            return;
        }

        // The path is computed under the same Blobs folder that GetOrSaveDataFile writes to.
        var fullPath = _blobFilePathCalculator.Calculate<ScapDrarevexContainer>(aircraftDatabaseId, blobName, Path.Combine(PrepareDrarevexCommonDirectory(), "Blobs"), true);

        FileHelper.DeleteIfExists(fullPath);
    }

    /// <summary>
    ///     获取唯一文件名
    /// </summary>
    /// <param name="aircraftDatabaseId">机型数据库业务标识</param>
    /// <param name="fileName">文件名</param>
    private string GetUniqueBlobName(Guid aircraftDatabaseId, string fileName)
    {
        // For example, an id with file name "data.zip" gives the 32 hex digits of the id without
        // hyphens, an underscore, then "data.zip". Names are therefore unique per record, and two
        // records may hold files of the same name.
        Check.NotNullOrWhiteSpace(fileName, nameof(fileName));

        return $"{aircraftDatabaseId:N}_{fileName}";
    }

    /// <summary>
    ///     获取COMAC相关文件存储根路径，若不存在则创建
    /// </summary>
    /// <returns>COMAC相关文件存储根路径</returns>
    private string PrepareDrarevexCommonDirectory()
    {
        // Uses the machine-wide application data folder rather than a per-user one, and creates
        // the folder on each call if it is missing.
        var rootDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DRAREVEX");
        DirectoryHelper.CreateIfNotExists(rootDir);

        return rootDir;
    }
}
