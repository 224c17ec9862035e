/*
 * Checks where the workspace manager places working directories and how it writes the executable
 * and the data package from stored blobs. Folders are keyed by tenant, with the host under "host"
 * and tenants under "tenants" by Guid; with a current user the folder ends in the tenant and then
 * the user id. The executable is written once and kept even when the stored blob changes, until
 * the file is deleted; the data package is written again when removed. The tests delete what they
 * create so later tests start without those folders.
 */
using System.Security.Claims;
using System.Text;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Workspace;
using Volo.Abp;
using Volo.Abp.MultiTenancy;
using Xunit;

namespace IxbeRio.ScapDrarevex;

public class WorkspaceTests : ScapDrarevexTestBase
{
    private const AcType Ac = AcType.B737Xwb_800;
    private const EngineType Eng = EngineType.Cfm;

    [Fact]
    public async Task Working_directory_is_one_per_tenant_and_made_again_when_removed()
    {
        // Switches the current tenant only for the single call, so each result belongs to the
        // tenant passed in.
        async Task<string> FolderOf(Guid? tenant)
        {
            using (Get<ICurrentTenant>().Change(tenant))
            {
                return await Get<IScapWorkspaceManager>().PrepareWorkingDirectoryAsync(Ac, Eng);
            }
        }

        var (tenantA, tenantB) = (Guid.NewGuid(), Guid.NewGuid());
        var (folderA, folderB) = (await FolderOf(tenantA), await FolderOf(tenantB));
        // A null tenant means the host, whose folder ends in WORKSPACE/host.
        Assert.EndsWith(Path.Combine("WORKSPACE", "host"), await FolderOf(null));
        Assert.EndsWith(Path.Combine("WORKSPACE", "tenants", tenantA.ToString("N")), folderA);
        Assert.EndsWith(Path.Combine("WORKSPACE", "tenants", tenantB.ToString("N")), folderB);
        Assert.True(Directory.Exists(folderA) && Directory.Exists(folderB));

        // The cached path outlives its folder: the folder is made again.
        Directory.Delete(folderA, true);
        // The same path comes back after the folder is deleted, and the next line shows the folder
        // was created again rather than only returned.
        Assert.Equal(folderA, await FolderOf(tenantA));
        Assert.True(Directory.Exists(folderA));
        Directory.Delete(folderA, true);
        Directory.Delete(folderB, true);
    }

    [Fact]
    public async Task Working_directory_and_executable_are_one_per_user()
    {
        async Task<(string Folder, string Executable)> PathsOf(Guid user)
        {
            // The user comes from the NameIdentifier claim of the thread's principal, so setting
            // it before each call gives that user's paths.
            Thread.CurrentPrincipal = new ClaimsPrincipal(new ClaimsIdentity([new Claim(ClaimTypes.NameIdentifier, user.ToString())]));
            var workspace = Get<IScapWorkspaceManager>();
            return (await workspace.PrepareWorkingDirectoryAsync(Ac, Eng), await workspace.PrepareDrarevexExecutableAsync(Ac, Eng));
        }

        var tenant = Guid.NewGuid();
        using (Get<ICurrentTenant>().Change(tenant))
        {
            await StoreAircraftDatabaseAsync();
            var (userA, userB) = (Guid.NewGuid(), Guid.NewGuid());
            var (a, b) = (await PathsOf(userA), await PathsOf(userB));
            // The user's folder sits under its tenant's folder, so two users in one tenant get
            // separate folders.
            Assert.EndsWith(Path.Combine(tenant.ToString("N"), userA.ToString("N")), a.Folder);
            Assert.EndsWith(Path.Combine(tenant.ToString("N"), userB.ToString("N")), b.Folder);
            // The executable takes the file name stored on the aircraft database and sits in the
            // user's working directory.
            Assert.Equal(Path.Combine(b.Folder, "arj_all_exe_publish.exe"), b.Executable);
            Assert.True(File.Exists(b.Executable));
            // Deleting the parent removes the tenant folder along with both users' folders.
            Directory.Delete(Path.GetDirectoryName(a.Folder)!, true);
        }
    }

    [Fact]
    public async Task Executable_is_written_once_and_again_after_it_was_removed()
    {
        using (Get<ICurrentTenant>().Change(Guid.NewGuid()))
        {
            var database = await StoreAircraftDatabaseAsync();
            var workspace = Get<IScapWorkspaceManager>();
            // The stored blob bytes are read back so the written file can be compared with them.
            var stored = await Get<IAircraftDatabaseManager>().GetExecutableFileBytesAsync(Ac, Eng);

            var path = await workspace.PrepareDrarevexExecutableAsync(Ac, Eng);
            // The executable is written inside the working directory of the same tenant and user.
            Assert.Equal(Path.Combine(await workspace.PrepareWorkingDirectoryAsync(Ac, Eng), "arj_all_exe_publish.exe"), path);
            Assert.Equal(stored, await File.ReadAllBytesAsync(path));

            // A changed stored executable does not overwrite the written one ...
            var changed = Encoding.UTF8.GetBytes("#!/bin/sh\necho changed\n");
            // overrideExisting replaces the stored blob, so only the file on disk still holds the
            // old bytes.
            await Get<IAircraftDatabaseManager>().SaveBlobAsync(database.Id, database.ExecutableFile, changed, overrideExisting: true);
            Assert.Equal(path, await workspace.PrepareDrarevexExecutableAsync(Ac, Eng));
            // The file keeps the old bytes: an existing executable is not compared with the stored
            // blob or rewritten.
            Assert.Equal(stored, await File.ReadAllBytesAsync(path));

            // ... until that file is removed.
            File.Delete(path);
            Assert.Equal(path, await workspace.PrepareDrarevexExecutableAsync(Ac, Eng));
            // Once the file is gone it is written from the current blob, so the changed bytes
            // appear.
            Assert.Equal(changed, await File.ReadAllBytesAsync(path));
            Directory.Delete(Path.GetDirectoryName(path)!, true);
        }
    }

    [Fact]
    public async Task Data_package_path_holds_the_stored_package_and_is_written_again_when_removed()
    {
        using (Get<ICurrentTenant>().Change(Guid.NewGuid()))
        {
            var workspace = Get<IScapWorkspaceManager>();
            // With no aircraft database stored, preparing the data package throws a business error
            // with this code instead of returning a path.
            var exception = await Assert.ThrowsAsync<BusinessException>(() => workspace.PrepareDrarevexDatabaseAsync(Ac, Eng));
            Assert.Equal("ScapDrarevex:010001", exception.Code);

            await StoreAircraftDatabaseAsync();
            var stored = await Get<IAircraftDatabaseManager>().GetEncodeZipFileBytesAsync(Ac, Eng);
            var path = await workspace.PrepareDrarevexDatabaseAsync(Ac, Eng);
            // The written package holds exactly the stored blob bytes.
            Assert.Equal(stored, await File.ReadAllBytesAsync(path));

            File.Delete(path);
            path = await workspace.PrepareDrarevexDatabaseAsync(Ac, Eng);
            Assert.True(File.Exists(path), "the removed data package is not written again");
            // After deletion the package is written again with the same stored bytes.
            Assert.Equal(stored, await File.ReadAllBytesAsync(path));
        }
    }
}
