// The README's start: an ABP console host that loads ScapDrarevexDomainModule with the in-memory store, seeds the
// sample data, stores an aircraft database whose executable runs the calculator stand-in, then builds and runs
// takeoff and landing cases for two runways and prints each result.
using System.Text;
using IxbeRio.ScapDrarevex;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Scap.Data;
using IxbeRio.ScapDrarevex.Scap.Landing;
using IxbeRio.ScapDrarevex.Scap.Takeoff;
using IxbeRio.ScapDrarevex.Takeoff;
using IxbeRio.ScapDrarevex.Landing;
using IxbeRio.ScapDrarevex.Workspace;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.BlobStoring;
using Volo.Abp.Data;
using Volo.Abp.Modularity;

// Temporary folder for the example; its blobs subfolder is handed to the configuration as the
// file-system blob base path.
var dataFolder = Path.Combine(Path.GetTempPath(), "scap-drarevex-example");
// Environment variables are added after the in-memory values, so one with the same key wins. For
// example, Settings__ScapDrarevex.MaxCrossWindComponentInKt overrides the crosswind limit of 20.
var configuration = new ConfigurationBuilder()
    .AddInMemoryCollection(new Dictionary<string, string?>
    {
        ["Abp:Telemetry:IsEnabled"] = "false",
        ["BlobStoring:FileSystem:BasePath"] = Path.Combine(dataFolder, "blobs"),
        ["DataSeederPro:SampleSeeding"] = "true",
        ["Settings:ScapDrarevex.MaxCrossWindComponentInKt"] = "20"
    })
    .AddEnvironmentVariables()
    .Build();

// ReplaceConfiguration makes every module read the configuration built above instead of the
// default one. The module graph starts from ScapDrarevexExampleModule's DependsOn list, and `using
// var` disposes the application when the program ends.
using var application = await AbpApplicationFactory.CreateAsync<ScapDrarevexExampleModule>(options =>
    options.Services.ReplaceConfiguration(configuration));
// Modules must be initialized before any service is resolved from the provider.
await application.InitializeAsync();
var services = application.ServiceProvider;

// GetRequiredService throws if any of the five managers is missing, so this line both checks
// registration and prints each concrete type name.
Console.WriteLine("Started: " + string.Join(", ", new[]
{
    services.GetRequiredService<ITakeoffManager>().GetType().Name,
    services.GetRequiredService<ILandingManager>().GetType().Name,
    services.GetRequiredService<IScapToManager>().GetType().Name,
    services.GetRequiredService<IScapLdgManager>().GetType().Name,
    services.GetRequiredService<IAircraftDatabaseManager>().GetType().Name
}));

// Runs the registered data seeders with a context that carries no tenant id.
await services.GetRequiredService<IDataSeeder>().SeedAsync(new DataSeedContext());
Console.WriteLine("Seeded the sample options and configurations.");

// The entity InsertAsync returns supplies the Id and both file names used for the blob saves
// below.
var aircraftDatabase = await services.GetRequiredService<IAircraftDatabaseRepository>().InsertAsync(
    new AircraftDatabase(Guid.NewGuid(), AcType.B737Xwb_800, EngineType.Cfm, true, "arj_all_exe_publish.exe", "B738CFM.zip"));
var aircraftDatabaseManager = services.GetRequiredService<IAircraftDatabaseManager>();
// The calculator DLL is expected beside the example's own binaries.
var calculator = Path.Combine(AppContext.BaseDirectory, "DrarevexCalculator.dll");
// The executable blob is a shell script that runs dotnet on the calculator DLL and forwards all
// arguments via "$@", so it needs a host with /bin/sh. overrideExisting lets the save replace a
// blob already stored under that name.
await aircraftDatabaseManager.SaveBlobAsync(aircraftDatabase.Id, aircraftDatabase.ExecutableFile,
    Encoding.UTF8.GetBytes($"#!/bin/sh\nexec dotnet \"{calculator}\" \"$@\"\n"), overrideExisting: true);
// The data package is saved the same way, so both files the entity names exist in blob storage.
await aircraftDatabaseManager.SaveBlobAsync(aircraftDatabase.Id, aircraftDatabase.EncodeZipFile,
    Encoding.UTF8.GetBytes("sample aircraft data package"), overrideExisting: true);
// Asks for the working folder of the same aircraft and engine type the database was stored with.
var workingDirectory = await services.GetRequiredService<IScapWorkspaceManager>().PrepareWorkingDirectoryAsync(AcType.B737Xwb_800, EngineType.Cfm);
// The workspace reuses an executable it already holds, so an earlier run's copy is removed and the one just stored is
// written on first use.
File.Delete(Path.Combine(workingDirectory, aircraftDatabase.ExecutableFile));
Console.WriteLine("Stored the aircraft database; working folder: " + workingDirectory);

// Two runways at one elevation: a long one and a short one, with 1800 m TORA and 1400 m LDA, so
// the cases run against different distances in metres.
var runways = new List<DrarevexQfuItem>
{
    new() { RunwayIdentifier = "18L", Ident = "", RunwayId = Guid.NewGuid(), ToraInMeters = 3800, AsdaInMeters = 3800, TodaInMeters = 3900, LdaInMeters = 3500, ThresholdElevationInFeet = 115 },
    new() { RunwayIdentifier = "09", Ident = "", RunwayId = Guid.NewGuid(), ToraInMeters = 1800, AsdaInMeters = 1800, TodaInMeters = 1800, LdaInMeters = 1400, ThresholdElevationInFeet = 115 }
};

var scapToManager = services.GetRequiredService<IScapToManager>();
// One airport and weather input is combined with the per-runway list. Each runway is wrapped in
// DrarevexQfuWithObstacleData with only its Qfu set.
var takeoffCases = await scapToManager.MapToScapTosAsync(new ScapToInput
{
    AcType = AcType.B737Xwb_800, EngineType = EngineType.Cfm, AirportIcaoIdentifier = "ZBAA",
    WindDirection = 200, WindSpeedInKt = 12, TemperatureInCelsius = 21, QnhInHPa = 1013
}, runways.Select(runway => new DrarevexQfuWithObstacleData { Qfu = runway }).ToList());
// The type argument selects the result type each calculated case is read into.
foreach (var result in await scapToManager.CalculateAsync<ScapToOut>(takeoffCases))
{
    // Errors adds the error text only when the result has any.
    Console.WriteLine($"Takeoff {result.AirportIdentification} runway {result.RunwayIdentification}: MTOW {result.MaxWeight} kg, " +
                      $"V1 {result.V1} VR {result.Vr} V2 {result.V2} kt{Errors(result.ErrorMessages)}");
}

var scapLdgManager = services.GetRequiredService<IScapLdgManager>();
// Landing cases take the same input shape but the plain runway list, with no obstacle wrapper.
var landingCases = await scapLdgManager.MapToScapLdgsAsync(new ScapLdgInput
{
    AcType = AcType.B737Xwb_800, EngineType = EngineType.Cfm, AirportIcaoIdentifier = "ZBAA",
    WindDirection = 200, WindSpeedInKt = 12, TemperatureInCelsius = 21, QnhInHPa = 1013
}, runways);
// Each landing result is printed with its maximum landing weight.
foreach (var result in await scapLdgManager.CalculateAsync<ScapLdgOut>(landingCases))
{
    Console.WriteLine($"Landing {result.AirportIdentification} runway {result.RunwayIdentification}: MLW {result.MaxWeight} kg{Errors(result.ErrorMessages)}");
}

// Shuts the modules down before the application is disposed at the end of scope.
await application.ShutdownAsync();

// An empty collection gives "", so the line ends at the units; errors ["a", "b"] give "; errors: a
// | b".
static string Errors(ICollection<string> errors) => errors.Count == 0 ? "" : "; errors: " + string.Join(" | ", errors);

/// <summary>
/// DependsOn makes ABP load the domain module and blob storing module before this empty startup
/// module.
/// </summary>
[DependsOn(typeof(ScapDrarevexDomainModule), typeof(AbpBlobStoringModule))]
public class ScapDrarevexExampleModule : AbpModule
{
}
