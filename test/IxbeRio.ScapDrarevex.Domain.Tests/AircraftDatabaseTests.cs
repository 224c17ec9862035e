/*
 * Checks how the aircraft database manager works with records inserted through the repository.
 * Lookups by aircraft type and engine type resolve to the enabled record, and the reads by type
 * return that record's blobs. Blobs are kept apart by record id even when two records share file
 * names. Disabling records, either all but one or all of a type pair, decides what FindAsync and
 * the byte reads return afterwards.
 */
using System.Text;
using IxbeRio.ScapDrarevex.Basis;
using Volo.Abp;
using Xunit;

namespace IxbeRio.ScapDrarevex;

public class AircraftDatabaseTests : ScapDrarevexTestBase
{
    /// <summary>
    /// Every record in this class uses this one type pair, so only IsEnabled decides which record
    /// FindAsync returns.
    /// </summary>
    private const AcType Ac = AcType.B737Xwb_800;
    private const EngineType Eng = EngineType.Cfm;

    /// <summary>
    /// UTF-8 bytes let Assert.Equal compare saved and read content element by element.
    /// </summary>
    private static byte[] Bytes(string text) => Encoding.UTF8.GetBytes(text);

    [Fact]
    public async Task Enabled_database_is_found_and_its_files_saved_read_and_removed()
    {
        var repository = Get<IAircraftDatabaseRepository>();
        var manager = Get<IAircraftDatabaseManager>();
        // Same file names under both records: the stored blobs must not collide.
        var disabled = await repository.InsertAsync(new AircraftDatabase(Guid.NewGuid(), Ac, Eng, false, "arj.exe", "DATA.zip"));
        // This is the only enabled record for the pair, so the reads by type further down must
        // resolve to it.
        var enabled = await repository.InsertAsync(new AircraftDatabase(Guid.NewGuid(), Ac, Eng, true, "arj.exe", "DATA.zip"));
        await manager.SaveBlobAsync(disabled.Id, "arj.exe", Bytes("old exe"));
        await manager.SaveBlobAsync(disabled.Id, "DATA.zip", Bytes("old data"));
        await manager.SaveBlobAsync(enabled.Id, "arj.exe", Bytes("exe"));
        await manager.SaveBlobAsync(enabled.Id, "DATA.zip", Bytes("data"));

        // The read returns "exe" and not "old exe", although both records saved a blob named
        // "arj.exe", which shows the blob key includes the record id.
        Assert.Equal(enabled.Id, (await manager.FindAsync(Ac, Eng)).Id);
        Assert.Equal(Bytes("exe"), await manager.GetExecutableFileBytesAsync(Ac, Eng));
        Assert.Equal(Bytes("data"), await manager.GetEncodeZipFileBytesAsync(Ac, Eng));
        Assert.True(await manager.BlobExistsAsync(enabled.Id, "arj.exe"));
        // A name that was never saved answers false rather than throwing.
        Assert.False(await manager.BlobExistsAsync(enabled.Id, "other.zip"));

        // With overrideExisting set, a second save under the same id and name replaces the
        // content, as the next read shows.
        await manager.SaveBlobAsync(enabled.Id, "arj.exe", Bytes("exe 2"), overrideExisting: true);
        Assert.Equal(Bytes("exe 2"), await manager.GetExecutableFileBytesAsync(Ac, Eng));

        // The local copy of the data package goes with its blob.
        var localCopy = await manager.GetEncodeZipFilePathAsync(Ac, Eng);
        Assert.True(File.Exists(localCopy));
        await manager.DeleteBlobAsync(enabled.Id, "DATA.zip");
        Assert.False(File.Exists(localCopy));
        Assert.False(await manager.BlobExistsAsync(enabled.Id, "DATA.zip"));
        // The disabled record's "DATA.zip" survives, so DeleteBlobAsync removes only the blob of
        // the given record id.
        Assert.True(await manager.BlobExistsAsync(disabled.Id, "DATA.zip"));

        // RemoveAllBlobsAsync clears every blob of one record and leaves the other record's blobs
        // in place.
        await manager.RemoveAllBlobsAsync(disabled.Id);
        Assert.False(await manager.BlobExistsAsync(disabled.Id, "arj.exe"));
        Assert.False(await manager.BlobExistsAsync(disabled.Id, "DATA.zip"));
        Assert.True(await manager.BlobExistsAsync(enabled.Id, "arj.exe"));
    }

    [Fact]
    public async Task Disabling_keeps_one_or_none_enabled_and_none_enabled_gives_010001()
    {
        var repository = Get<IAircraftDatabaseRepository>();
        var manager = Get<IAircraftDatabaseManager>();
        var first = await repository.InsertAsync(new AircraftDatabase(Guid.NewGuid(), Ac, Eng, true, "arj.exe", "DATA.zip"));
        // Two enabled records now exist for the same pair, the state that
        // DisableOtherAircraftDatabases resolves.
        var second = await repository.InsertAsync(new AircraftDatabase(Guid.NewGuid(), Ac, Eng, true, "arj.exe", "DATA.zip"));

        // The given id stays enabled and the other record of its pair is switched off, leaving
        // exactly one enabled record.
        await manager.DisableOtherAircraftDatabases(second.Id);
        Assert.False((await repository.GetAsync(first.Id)).IsEnabled);
        Assert.True((await repository.GetAsync(second.Id)).IsEnabled);
        Assert.Equal(second.Id, (await manager.FindAsync(Ac, Eng)).Id);

        // Disabling every record of the pair makes FindAsync return null.
        await manager.DisableAircraftDatabases(Ac, Eng);
        Assert.False((await repository.GetAsync(second.Id)).IsEnabled);
        Assert.Null(await manager.FindAsync(Ac, Eng));

        // Both byte reads must fail the same way once nothing is enabled, so they are run through
        // one loop.
        foreach (var read in new Func<Task>[]
                 {
                     () => manager.GetExecutableFileBytesAsync(Ac, Eng),
                     () => manager.GetEncodeZipFileBytesAsync(Ac, Eng)
                 })
        {
            var exception = await Assert.ThrowsAsync<BusinessException>(read);
            Assert.Equal("ScapDrarevex:010001", exception.Code);
            // The exception data carries the enum names as text, not their numeric values.
            Assert.Equal("B737Xwb_800", exception.Data["acType"]);
            Assert.Equal("Cfm", exception.Data["engineType"]);
        }
    }
}
