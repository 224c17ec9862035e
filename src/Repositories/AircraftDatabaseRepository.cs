/*
 * Lists and counts aircraft database records held in an in-memory repository, filtered by aircraft
 * and engine type, enabled state and the two stored file names. GetListAsync and GetCountAsync
 * share ApplyFilter, so the count matches the rows the list finds before its Dynamic LINQ sort and
 * its skip-and-take paging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using IxbeRio.ScapDrarevex.Basis;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapDrarevex.Repositories;

public class AircraftDatabaseRepository : InMemoryRepository<AircraftDatabase, Guid>, IAircraftDatabaseRepository
{
    public AircraftDatabaseRepository(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    /// <summary>
    /// With no arguments it returns all records, newest CreationTime first.
    /// </summary>
    public virtual async Task<List<AircraftDatabase>> GetListAsync(
        string? filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        bool? isEnabled = null,
        string? executableFile = null,
        string? encodeZipFile = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        // A null or blank argument drops its criterion, and the rest combine with AND.
        var query = ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), filterText, acType, engineType, isEnabled, executableFile, encodeZipFile);
        // A caller-supplied sorting string must name properties of AircraftDatabase in Dynamic
        // LINQ syntax, such as "AcType, IsEnabled desc".
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? "CreationTime desc" : sorting);
        // skipCount 0 and maxResultCount 5 return the first five records of that order.
        return query.PageBy(skipCount, maxResultCount).ToList();
    }

    public virtual async Task<long> GetCountAsync(
        string? filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        bool? isEnabled = null,
        string? executableFile = null,
        string? encodeZipFile = null,
        CancellationToken cancellationToken = default)
    {
        // Uses the same filter as the list and neither sorts nor pages before counting.
        return ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), filterText, acType, engineType, isEnabled, executableFile, encodeZipFile).LongCount();
    }

    protected virtual IQueryable<AircraftDatabase> ApplyFilter(
        IQueryable<AircraftDatabase> query,
        string? filterText,
        AcType? acType,
        EngineType? engineType,
        bool? isEnabled,
        string? executableFile,
        string? encodeZipFile)
    {
        // filterText matches a substring of either file name, while executableFile and
        // encodeZipFile each match only their own name; isEnabled false selects only disabled
        // records, and null selects both.
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e =>
                (e.ExecutableFile != null && e.ExecutableFile.Contains(filterText!)) ||
                (e.EncodeZipFile != null && e.EncodeZipFile.Contains(filterText!)))
            .WhereIf(acType.HasValue, e => e.AcType == acType)
            .WhereIf(engineType.HasValue, e => e.EngineType == engineType)
            .WhereIf(isEnabled.HasValue, e => e.IsEnabled == isEnabled)
            .WhereIf(!string.IsNullOrWhiteSpace(executableFile), e => e.ExecutableFile != null && e.ExecutableFile.Contains(executableFile!))
            .WhereIf(!string.IsNullOrWhiteSpace(encodeZipFile), e => e.EncodeZipFile != null && e.EncodeZipFile.Contains(encodeZipFile!));
    }
}
