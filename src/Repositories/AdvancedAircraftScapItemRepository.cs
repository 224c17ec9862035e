/*
 * Lists and counts per-registration override items held in an in-memory repository, filtered by
 * any mix of text, array, index, value and time criteria. GetListAsync and GetCountAsync both pass
 * the repository's queryable through the same ApplyFilter, so a count always matches the number of
 * rows the list would return before paging. The list then sorts with a Dynamic LINQ string and
 * pages with skip and take; the count neither sorts nor pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using IxbeRio.ScapDrarevex.Scap;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapDrarevex.Repositories;

public class AdvancedAircraftScapItemRepository : InMemoryRepository<AdvancedAircraftScapItem, Guid>, IAdvancedAircraftScapItemRepository
{
    public AdvancedAircraftScapItemRepository(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    /// <summary>
    /// Returns one page of matching items; with the defaults (skipCount 0, maxResultCount
    /// int.MaxValue) it returns every match.
    /// </summary>
    public virtual async Task<List<AdvancedAircraftScapItem>> GetListAsync(
        string? filterText = null,
        string? acReg = null,
        AdvancedScapArrayName? arrayName = null,
        int? indexMin = null,
        int? indexMax = null,
        double? valueMin = null,
        double? valueMax = null,
        string? remark = null,
        DateTime? effectiveTimeMin = null,
        DateTime? effectiveTimeMax = null,
        DateTime? dueTimeMin = null,
        DateTime? dueTimeMax = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        // Each supplied criterion narrows the query further, so criteria combine with AND, and any
        // null or whitespace argument leaves its criterion out.
        var query = ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), filterText, acReg, arrayName, indexMin, indexMax,
            valueMin, valueMax, remark, effectiveTimeMin, effectiveTimeMax, dueTimeMin, dueTimeMax);
        // The sorting text is parsed by Dynamic LINQ, so it must name properties of the item, for
        // example "Index asc, Value desc"; null or blank falls back to newest CreationTime first.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? "CreationTime desc" : sorting);
        // PageBy skips and then takes, so skipCount 20 and maxResultCount 10 yield the 21st to
        // 30th items of the sorted result.
        return query.PageBy(skipCount, maxResultCount).ToList();
    }

    /// <summary>
    /// Takes the same filter arguments as GetListAsync but no sorting or paging, so a caller can
    /// pair it with a list call to get the total for a pager.
    /// </summary>
    public virtual async Task<long> GetCountAsync(
        string? filterText = null,
        string? acReg = null,
        AdvancedScapArrayName? arrayName = null,
        int? indexMin = null,
        int? indexMax = null,
        double? valueMin = null,
        double? valueMax = null,
        string? remark = null,
        DateTime? effectiveTimeMin = null,
        DateTime? effectiveTimeMax = null,
        DateTime? dueTimeMin = null,
        DateTime? dueTimeMax = null,
        CancellationToken cancellationToken = default)
    {
        // Filters exactly as GetListAsync does and counts as a long, without ordering, since order
        // does not change a count.
        return ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), filterText, acReg, arrayName, indexMin, indexMax,
            valueMin, valueMax, remark, effectiveTimeMin, effectiveTimeMax, dueTimeMin, dueTimeMax).LongCount();
    }

    /// <summary>
    /// Min and max bounds are inclusive. A bound on the due time leaves out items without a due time.
    /// </summary>
    protected virtual IQueryable<AdvancedAircraftScapItem> ApplyFilter(
        IQueryable<AdvancedAircraftScapItem> query,
        string? filterText,
        string? acReg,
        AdvancedScapArrayName? arrayName,
        int? indexMin,
        int? indexMax,
        double? valueMin,
        double? valueMax,
        string? remark,
        DateTime? effectiveTimeMin,
        DateTime? effectiveTimeMax,
        DateTime? dueTimeMin,
        DateTime? dueTimeMax)
    {
        // filterText matches a substring of either AcReg or Remark, so an item whose two fields
        // are both null never passes it, while acReg and remark each check only their own field.
        // For example, filterText "B-12" with arrayName TravelOps keeps only POPT overrides whose
        // registration or remark contains "B-12".
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e =>
                (e.AcReg != null && e.AcReg.Contains(filterText!)) ||
                (e.Remark != null && e.Remark.Contains(filterText!)))
            .WhereIf(!string.IsNullOrWhiteSpace(acReg), e => e.AcReg != null && e.AcReg.Contains(acReg!))
            .WhereIf(arrayName.HasValue, e => e.ArrayName == arrayName)
            .WhereIf(indexMin.HasValue, e => e.Index >= indexMin!.Value)
            .WhereIf(indexMax.HasValue, e => e.Index <= indexMax!.Value)
            .WhereIf(valueMin.HasValue, e => e.Value >= valueMin!.Value)
            .WhereIf(valueMax.HasValue, e => e.Value <= valueMax!.Value)
            .WhereIf(!string.IsNullOrWhiteSpace(remark), e => e.Remark != null && e.Remark.Contains(remark!))
            .WhereIf(effectiveTimeMin.HasValue, e => e.EffectiveTime >= effectiveTimeMin!.Value)
            .WhereIf(effectiveTimeMax.HasValue, e => e.EffectiveTime <= effectiveTimeMax!.Value)
            .WhereIf(dueTimeMin.HasValue, e => e.DueTime >= dueTimeMin!.Value)
            .WhereIf(dueTimeMax.HasValue, e => e.DueTime <= dueTimeMax!.Value);
    }
}
