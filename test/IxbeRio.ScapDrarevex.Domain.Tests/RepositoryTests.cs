/*
 * Checks the list and count queries of the repositories against rows the tests insert into a fresh
 * store. A shared helper inserts one row that passes a filter and one that does not, then requires
 * both the list and the count to return only the first. The later tests use the advanced item and
 * aircraft database repositories to check text search over several fields, sorting by a
 * property-name string, skip and take paging, and inclusive minimum and maximum bounds. The base
 * class starts a new application for each test, so every count starts from an empty store and can
 * be exact.
 */
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Landing;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Takeoff;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Xunit;

namespace IxbeRio.ScapDrarevex;

/// <summary>Filtered, sorted, paged list and count of the six repositories.</summary>
public class RepositoryTests : ScapDrarevexTestBase
{
    /// <summary>
    /// Aircraft and engine are held fixed, so in every row pair only the value under test differs.
    /// </summary>
    private const AcType Ac = AcType.B737Xwb_800;
    private const EngineType Eng = EngineType.Cfm;
    /// <summary>
    /// Base date for Item: an item with index n gets Day plus n days as its effective time, which
    /// the effective-time bounds below select on.
    /// </summary>
    private static readonly DateTime Day = new(2024, 5, 1);

    /// <summary>
    /// The index drives both the numeric value (index × 10, so index 3 gives 30.0) and the date
    /// (Day + index days), so one number places a row in every range test; remark, due time and
    /// array name are optional so a test sets only what its filter reads.
    /// </summary>
    private static AdvancedAircraftScapItem Item(string acReg, int index, string remark = "", DateTime? due = null,
        AdvancedScapArrayName arrayName = AdvancedScapArrayName.TravelOps) =>
        new(Guid.NewGuid(), acReg, arrayName, index, index * 10.0, remark, Day.AddDays(index), due);

    /// <summary>A matching row and a row the filter leaves out: only the first is listed and counted.</summary>
    private static async Task AssertOnlyMatchAsync<T>(IRepository<T, Guid> repository, Func<bool, T> make,
        Func<Task<List<T>>> list, Func<Task<long>> count) where T : class, IEntity<Guid>
    {
        // The matching row is inserted first so that its generated id is at hand to compare with
        // the single listed row.
        var kept = await repository.InsertAsync(make(true));
        await repository.InsertAsync(make(false));
        // Assert.Single fails both when the filter lets the second row through and when it drops
        // the matching one.
        Assert.Equal(kept.Id, Assert.Single(await list()).Id);
        // The count is checked apart from the list because the two are separate queries that must
        // apply the same filter.
        Assert.Equal(1, await count());
    }

    [Fact]
    public async Task Each_repository_filters_and_counts_the_matching_rows()
    {
        var popts = Get<IPoptRepository>();
        var mlw = SelectedMaxComputationalWeightFlag.MLW;
        // MLW is the filtered value; the MTOW row must be left out.
        await AssertOnlyMatchAsync(popts, match => Samples.Popt(match ? mlw : SelectedMaxComputationalWeightFlag.MTOW),
            () => popts.GetListAsync(selectedMaxComputationalWeightFlag: mlw), () => popts.GetCountAsync(selectedMaxComputationalWeightFlag: mlw));

        var confs = Get<IConfRepository>();
        // Conf1 rows pass; the clean configuration row is the one filtered out.
        await AssertOnlyMatchAsync(confs, match => Samples.Conf(match ? TakeoffConfiguration.Conf1 : TakeoffConfiguration.TakeoffFlagConfigurationClean),
            () => confs.GetListAsync(takeoffConfiguration: TakeoffConfiguration.Conf1), () => confs.GetCountAsync(takeoffConfiguration: TakeoffConfiguration.Conf1));

        var poptls = Get<IPoptlRepository>();
        // Configured passes; the as-designed flag is filtered out.
        await AssertOnlyMatchAsync(poptls, match => Samples.Poptl(match ? ApproachClimbSpeedFlag.Configured : ApproachClimbSpeedFlag.FromTheAircraftAsDesigned),
            () => poptls.GetListAsync(approachClimbSpeedFlag: ApproachClimbSpeedFlag.Configured),
            () => poptls.GetCountAsync(approachClimbSpeedFlag: ApproachClimbSpeedFlag.Configured));

        var confls = Get<IConflRepository>();
        // Flap2 passes; Normal is filtered out.
        await AssertOnlyMatchAsync(confls, match => Samples.Confl(match ? ApproachConfiguration.Flap2 : ApproachConfiguration.Normal),
            () => confls.GetListAsync(approachConfiguration: ApproachConfiguration.Flap2), () => confls.GetCountAsync(approachConfiguration: ApproachConfiguration.Flap2));

        var items = Get<IAdvancedAircraftScapItemRepository>();
        var ldg = AdvancedScapArrayName.ScapLdgComputeOptions;
        // Both items share the registration and index, so only the array name separates them.
        await AssertOnlyMatchAsync(items, match => Item("B-1234", 1, arrayName: match ? ldg : AdvancedScapArrayName.TravelOps),
            () => items.GetListAsync(arrayName: ldg), () => items.GetCountAsync(arrayName: ldg));

        var databases = Get<IAircraftDatabaseRepository>();
        // The match flag is passed as the enabled flag itself, so only the enabled database is
        // listed and counted.
        await AssertOnlyMatchAsync(databases, match => new AircraftDatabase(Guid.NewGuid(), Ac, Eng, match, "arj.exe", "DATA.zip"),
            () => databases.GetListAsync(isEnabled: true), () => databases.GetCountAsync(isEnabled: true));
    }

    [Fact]
    public async Task Filter_text_searches_the_text_fields_and_the_list_is_sorted_and_paged()
    {
        var items = Get<IAdvancedAircraftScapItemRepository>();
        // Two items carry the registration B-1234, one holds it only in its remark, and one
        // matches neither.
        await items.InsertAsync(Item("B-1234", 1));
        await items.InsertAsync(Item("B-1234", 2));
        await items.InsertAsync(Item("B-5678", 3, "spare of B-1234"));
        await items.InsertAsync(Item("B-9999", 4, "other"));

        // Three matches (two by registration, one by remark) show that the filter text searches
        // the remark as well as the registration.
        Assert.Equal(3, await items.GetCountAsync(filterText: "1234"));
        // The sorting argument is a property name followed by a direction, giving index order 3,
        // 2, 1.
        Assert.Equal([3, 2, 1], (await items.GetListAsync(filterText: "1234", sorting: "Index desc")).Select(x => x.Index));
        // Skip 1 and take 1 of the sorted 3, 2, 1 leaves only index 2.
        Assert.Equal(2, Assert.Single(await items.GetListAsync(filterText: "1234", sorting: "Index desc", maxResultCount: 1, skipCount: 1)).Index);
        // The registration filter matches the field exactly, so the item that holds 1234 only in
        // its remark is not counted.
        Assert.Equal(2, await items.GetCountAsync(acReg: "B-1234"));

        var databases = Get<IAircraftDatabaseRepository>();
        await databases.InsertAsync(new AircraftDatabase(Guid.NewGuid(), Ac, Eng, true, "arj.exe", "data.zip"));
        await databases.InsertAsync(new AircraftDatabase(Guid.NewGuid(), Ac, Eng, false, "data_tool.exe", "pack.zip"));
        await databases.InsertAsync(new AircraftDatabase(Guid.NewGuid(), Ac, Eng, false, "x.exe", "y.zip"));

        // "data" matches the data file name of the first row and the executable name of the
        // second, so both text fields are searched; the third row matches neither.
        Assert.Equal(2, await databases.GetCountAsync(filterText: "data"));
        // Descending by executable name puts "data_tool.exe" before "arj.exe".
        Assert.Equal(["data_tool.exe", "arj.exe"],
            (await databases.GetListAsync(filterText: "data", sorting: "ExecutableFile desc")).Select(x => x.ExecutableFile));
    }

    [Fact]
    public async Task Min_and_max_bounds_are_inclusive_and_a_due_time_bound_leaves_out_open_items()
    {
        var items = Get<IAdvancedAircraftScapItemRepository>();
        for (var index = 1; index <= 4; index++)
        {
            // Items 1 to 3 are due Day + 11 to Day + 13; item 4 has no due time.
            await items.InsertAsync(Item("B-1234", index, due: index == 4 ? null : Day.AddDays(10 + index)));
        }

        // Bounds 2 and 3 both come back, so the index range includes both ends.
        Assert.Equal([2, 3], (await items.GetListAsync(indexMin: 2, indexMax: 3, sorting: "Index")).Select(x => x.Index));
        // Effective times Day + 2 and Day + 3 belong to items 2 and 3, so both bounds include
        // their end.
        Assert.Equal(2, await items.GetCountAsync(effectiveTimeMin: Day.AddDays(2), effectiveTimeMax: Day.AddDays(3)));
        // Items 2 and 3 are due on or after Day + 12; item 4 has no due time and is not counted.
        Assert.Equal(2, await items.GetCountAsync(dueTimeMin: Day.AddDays(12)));
        // Items 1 to 3 are due no later than Day + 13; item 4 is again left out, so a null due
        // time never meets a due-time bound.
        Assert.Equal(3, await items.GetCountAsync(dueTimeMax: Day.AddDays(13)));
    }
}
