/*
 * Drives one calculation run for a given aircraft and engine type. It prepares the working
 * directory, database path and log path, then renders every input into a pair of files in the
 * Para\TLP folder. Next it writes a job configuration that lists those inputs, and returns that
 * configuration's file name as the process arguments. Outputs are looked up in the same TLP folder
 * by the per-job name prefix. Afterwards the configuration file and every prefixed file are
 * deleted. Subclasses supply the weather-point template name and may override the path and naming
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.Localization;
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Localization;
using IxbeRio.ScapDrarevex.Workspace;
using IxbeRio.ScapCommon.Dividable;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using Volo.Abp.DistributedLocking;
using Volo.Abp.IO;
using Volo.Abp.ObjectMapping;

namespace IxbeRio.ScapDrarevex.Scap;

/// <summary>
/// Runs calculation jobs through the external calculator: it writes a case file and a weather-point
/// file per input, writes one job configuration file, then collects the matching ".OUT" files.
/// </summary>
public abstract class ScapDrarevexManagerBase<TScapIn> : ScapManagerBase<TScapIn, AcType, EngineType, ScapCase>
    where TScapIn : class, IDividable, IHasScapProperties, IScapCaseConvertible, IToTlpPointArr, IHasUniIdentifier,
    IHasAirportId, IHasRunwayId, IHasQfuId, new()
{
    protected new IStringLocalizer<ScapDrarevexResource> L => LazyServiceProvider.LazyGetRequiredService<IStringLocalizer<ScapDrarevexResource>>();
    protected IObjectMapper<ScapDrarevexDomainModule> ObjectMapper => LazyServiceProvider.LazyGetRequiredService<IObjectMapper<ScapDrarevexDomainModule>>();
    protected IScapWorkspaceManager WorkspaceManager => LazyServiceProvider.LazyGetRequiredService<IScapWorkspaceManager>();
    protected IAircraftDatabaseManager AircraftDatabaseManager => LazyServiceProvider.LazyGetRequiredService<IAircraftDatabaseManager>();
    protected IAbpDistributedLock DistributedLock => LazyServiceProvider.LazyGetRequiredService<IAbpDistributedLock>();

    protected override async Task<IDictionary<string, byte[]>> ProcessAsync(IDictionary<Guid, TScapIn[]> dividedScapInsMap, Guid identifier)
    {
        // Holds a distributed lock keyed by manager type and job identifier for the whole run, so
        // two runs of the same job do not share file names in the working directory; a run that
        // cannot take it is refused.
        await using var handle = await DistributedLock.TryAcquireAsync($"{GetType().FullName}.{identifier}")
            ?? throw new AbpException($"The job {identifier} is already running.");

        return await base.ProcessAsync(dividedScapInsMap, identifier);
    }

    protected override async Task<IDictionary<string, byte[]>> GetScapInputBytesMapAsync(
        IDictionary<Guid, TScapIn[]> dividedScapInsMap, Guid identifier)
    {
        // Keys are compared ignoring case, which matches the case-insensitive ".IN" check applied
        // when the files are written.
        var scapInputBytesMap = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        // All groups are flattened into one array, so the index below runs across the whole job
        // instead of restarting per group.
        var flatDividedScapIns = dividedScapInsMap.Values.SelectMany(n => n).ToArray();
        for (var i = 0; i < flatDividedScapIns.Length; i++)
        {
            var scapIn = flatDividedScapIns[i];
            // The case number is one-based (i + 1), while the file name suffix below uses the
            // zero-based i, so the first input is case 1 and is written to files ending in 0.
            var scap = scapIn.ToScapCase(i + 1, optionsTotalLineCount: 2);
            var tlpPointArr = scapIn.ToTlpPointArr();

            var renderedScapIn = await TemplateRenderer.RenderAsync(TemplateName, scap);
            // For example, if the job name is "ABC", the third input (i = 2) gets the base name
            // "ABC2". Its input file name and the point file "ABC2.ARR" are derived from that
            // base.
            var indexedScapName = GetScapNameFunc(identifier) + i;
            scapInputBytesMap[GetScapInNameFunc(indexedScapName)] = Encoding.UTF8.GetBytes(renderedScapIn);

            var tlpPointArrContent = await TemplateRenderer.RenderAsync(TlpPointArrTemplateName, tlpPointArr);

            scapInputBytesMap[GetTlpPointArrNameFunc(indexedScapName)] = Encoding.UTF8.GetBytes(tlpPointArrContent);
        }

        return scapInputBytesMap;
    }

    protected override async Task<IDictionary<string, byte[]>> PrepareScapFilesAsync(AcType acType,
        EngineType engineType, IDictionary<Guid, TScapIn[]> dividedScapInsMap, Guid identifier)
    {
        // The database and log paths go straight into the configuration, and the working directory
        // is the parent of the log file and the TLP folder.
        var workingDirectory = await PrepareWorkingDirectoryAsync(acType, engineType);

        var databasePath = await PrepareDatabaseFileAsync(acType, engineType);

        var logFilePath = await PrepareLogFileAsync(workingDirectory);

        // The parameter folder is passed as the relative path ".\Para", whereas the files below
        // are written to the absolute Para\TLP path.
        var arjConfig = new ArjConfig(logFilePath, databasePath, @".\Para");

        var tlpDirectory = PrepareTlpDirectory(workingDirectory);

        var scapInputBytesMap = await GetScapInputBytesMapAsync(dividedScapInsMap, identifier);

        foreach (var (fileName, bytes) in scapInputBytesMap)
        {
            await File.WriteAllBytesAsync(Path.Combine(tlpDirectory, fileName), bytes);

            // Only names ending in ".IN" are listed in the configuration, with that suffix
            // removed; for example "ABC2.IN" adds "ABC2". Point files are written but not listed.
            if (fileName.EndsWith(".IN", StringComparison.InvariantCultureIgnoreCase))
            {
                var computeParaFileName = fileName.RemovePostFix(StringComparison.InvariantCultureIgnoreCase,
                    ".IN");
                arjConfig.ComputeParaFileNames.Add(computeParaFileName);
            }
        }

        // This is rendered only after the loop, because the list of compute parameter names is
        // filled while the files are written.
        var arjConfigFileContent = await TemplateRenderer.RenderAsync(ArjConfigTemplateName, arjConfig);

        await File.WriteAllBytesAsync(
            ArjConfigFilePath(workingDirectory, identifier),
            Encoding.UTF8.GetBytes(arjConfigFileContent));

        return scapInputBytesMap;
    }

    protected override Task<string?> GetProcessStartInfoArgumentsAsync(AcType acType, EngineType engineType,
        Guid identifier)
    {
        // The argument is the configuration file's bare name, not its full path.
        return Task.FromResult<string?>(GetArjConfigFileName(identifier));
    }

    protected override string? GetOutputFileWorkingDirectory(string workingDirectory)
    {
        return PrepareTlpDirectory(workingDirectory);
    }

    protected override string[] GetOutputFileNames(string workingDirectory, Guid identifier)
    {
        workingDirectory = GetOutputFileWorkingDirectory(workingDirectory) ?? workingDirectory;
        // Matches files that start with the job prefix and end in .OUT, for example "ABC0.OUT" and
        // "ABC12.OUT". Only the file names are returned, without their folder.
        return Directory.EnumerateFiles(workingDirectory, $"{GetScapNameFunc(identifier)}*.OUT")
            .Select(Path.GetFileName)!
            .ToArray();
    }

    protected override void DeleteFilesAfterProcess(string workingDirectory, Guid identifier,
        IEnumerable<string> fileNames)
    {
        // Cleanup removes the configuration file from the working directory, then every file in
        // the TLP folder that starts with the job prefix, so inputs, point files and outputs are
        // all deleted.
        FileHelper.DeleteIfExists(ArjConfigFilePath(workingDirectory, identifier));
        foreach (var file in Directory.EnumerateFiles(GetOutputFileWorkingDirectory(workingDirectory)!,
                     GetScapNameFunc(identifier) + "*"))
        {
            FileHelper.DeleteIfExists(file);
        }
    }

    protected override Task<string> PrepareWorkingDirectoryAsync(AcType acType, EngineType engineType)
    {
        return WorkspaceManager.PrepareWorkingDirectoryAsync(acType, engineType);
    }

    protected override Task<string> PrepareExecutableFileAsync(AcType acType, EngineType engineType)
    {
        return WorkspaceManager.PrepareDrarevexExecutableAsync(acType, engineType);
    }

    protected virtual async Task<string> PrepareLogFileAsync(string workingDirectory)
    {
        // The name carries the clock time to the millisecond. If that file exists, the method
        // waits 100 ms and rebuilds the name from the new time, so the returned path did not exist
        // when it was checked.
        var computeLogFilePath =
            Path.Combine(workingDirectory, $"ComputeLog_{Clock.Now:yyyy-MM-dd_HH_mm_ss_fff}.txt");

        while (ComputeLogFileExists(computeLogFilePath))
        {
            await Task.Delay(100);
            computeLogFilePath = Path.Combine(workingDirectory,
                $"ComputeLog_{Clock.Now:yyyy-MM-dd_HH_mm_ss_fff}.txt");
        }

        return computeLogFilePath;
    }

    /// <summary>
    /// Virtual, so the existence check can be replaced by a subclass.
    /// </summary>
    protected virtual bool ComputeLogFileExists(string computeLogFilePath) => File.Exists(computeLogFilePath);

    protected virtual string PrepareTlpDirectory(string workingDirectory)
    {
        // Creates <working directory>\Para\TLP if it is missing; all inputs, point files and
        // outputs of a run are kept here.
        var tlpDirectory = Path.Combine(workingDirectory, "Para", "TLP");
        DirectoryHelper.CreateIfNotExists(tlpDirectory);
        return tlpDirectory;
    }

    protected virtual Task<string> PrepareDatabaseFileAsync(AcType acType, EngineType engineType)
    {
        return WorkspaceManager.PrepareDrarevexDatabaseAsync(acType, engineType);
    }

    protected virtual string GetTlpPointArrNameFunc(string scapName)
    {
        return $"{scapName}.ARR";
    }

    protected virtual string GetTlpPointArrName(Guid identifier)
    {
        return GetTlpPointArrNameFunc(GetScapNameFunc(identifier));
    }

    /// <summary>
    /// Only the first six characters of the identifier's string form are used; for example, an
    /// identifier starting "3f2a9c1d-" gives "_ARJConfig_3f2a9c.txt".
    /// </summary>
    protected virtual string GetArjConfigFileName(Guid identifier) => $"_ARJConfig_{identifier.ToString().Truncate(6)}.txt";
    protected virtual string ArjConfigFilePath(string workingDirectory, Guid identifier) =>
        Path.Combine(workingDirectory, GetArjConfigFileName(identifier));

    protected override string TemplateName => "DrarevexScapIn";

    /// <summary>
    /// Names the template used to render each weather-point file.
    /// </summary>
    protected abstract string TlpPointArrTemplateName { get; }

    protected virtual string ArjConfigTemplateName => "DrarevexArjConfig";
}
