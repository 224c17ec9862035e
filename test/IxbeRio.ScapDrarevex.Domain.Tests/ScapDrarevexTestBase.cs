/*
 * Gives each test its own ABP application built from the domain module and blob storing, with
 * configuration taken from an in-memory dictionary and blobs written under a folder unique to the
 * test object. InitializeAsync merges the base settings with the subclass's overrides before the
 * application starts; DisposeAsync shuts it down and removes that folder.
 * StoreAircraftDatabaseAsync stores an enabled aircraft database row together with an executable
 * shell script and data package blobs for the workspace and calculation tests.
 */
using System.Text;
using IxbeRio.ScapDrarevex.Basis;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.BlobStoring;
using Volo.Abp.Modularity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxbeRio.ScapDrarevex;

/// <summary>
/// Adds blob storing to the domain module so blob calls resolve in the test application.
/// </summary>
[DependsOn(typeof(ScapDrarevexDomainModule), typeof(AbpBlobStoringModule))]
public class ScapDrarevexTestModule : AbpModule
{
}

/// <summary>
/// Starts a new ABP application with the module and the in-memory store for each test; blobs go to a temporary
/// folder. Override Configuration to add settings ("Settings:&lt;name&gt;") or switches.
/// </summary>
public abstract class ScapDrarevexTestBase : IAsyncLifetime
{
    /// <summary>
    /// xUnit creates a new test object for every test, so each test gets its own Guid folder.
    /// </summary>
    protected string BlobFolder { get; } = Path.Combine(Path.GetTempPath(), "scap-drarevex-tests", Guid.NewGuid().ToString("N"));

    protected IAbpApplicationWithInternalServiceProvider Application { get; private set; } = default!;

    protected virtual Dictionary<string, string?> Configuration => new();

    protected T Get<T>() where T : notnull => Application.ServiceProvider.GetRequiredService<T>();

    public async Task InitializeAsync()
    {
        // Base settings go in first so that a key from Configuration with the same name replaces
        // them.
        var configuration = new Dictionary<string, string?>
        {
            ["Abp:Telemetry:IsEnabled"] = "false",
            ["BlobStoring:FileSystem:BasePath"] = BlobFolder
        };
        foreach (var (key, value) in Configuration)
        {
            configuration[key] = value;
        }

        // The configuration is swapped in at creation, so modules already read the merged settings
        // while their services are being configured.
        Application = await AbpApplicationFactory.CreateAsync<ScapDrarevexTestModule>(options =>
            options.Services.ReplaceConfiguration(new ConfigurationBuilder().AddInMemoryCollection(configuration).Build()));
        // Get works only after this call has run.
        await Application.InitializeAsync();
    }

    public async Task DisposeAsync()
    {
        await Application.ShutdownAsync();
        Application.Dispose();
        if (Directory.Exists(BlobFolder))
        {
            // Removes the blobs with the folder, so the next test does not see files left from
            // this one.
            Directory.Delete(BlobFolder, true);
        }
    }

    /// <summary>
    /// Stores an enabled aircraft database whose executable is a shell script that runs the calculator stand-in.
    /// </summary>
    protected async Task<AircraftDatabase> StoreAircraftDatabaseAsync()
    {
        var aircraftDatabase = await Get<IAircraftDatabaseRepository>().InsertAsync(
            new AircraftDatabase(Guid.NewGuid(), AcType.B737Xwb_800, EngineType.Cfm, true, "arj_all_exe_publish.exe", "DATA.zip"));
        var manager = Get<IAircraftDatabaseManager>();
        var calculator = Path.Combine(AppContext.BaseDirectory, "DrarevexCalculator.dll");
        // The script passes all its arguments on to the calculator assembly in the test output
        // folder.
        await manager.SaveBlobAsync(aircraftDatabase.Id, aircraftDatabase.ExecutableFile,
            Encoding.UTF8.GetBytes($"#!/bin/sh\nexec dotnet \"{calculator}\" \"$@\"\n"));
        // The package holds plain text; tests only compare it byte for byte with what the
        // workspace writes.
        await manager.SaveBlobAsync(aircraftDatabase.Id, aircraftDatabase.EncodeZipFile, Encoding.UTF8.GetBytes("data package"));
        return aircraftDatabase;
    }
}
