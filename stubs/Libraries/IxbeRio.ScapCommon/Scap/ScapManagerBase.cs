// Stand-in for the maker's IxbeRio.ScapCommon library: the pipeline that runs cases through an external calculator.
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Dividable;
using IxbeRio.ScapCommon.Scap.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.Parser;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using Volo.Abp.Domain.Services;
using Volo.Abp.Settings;
using Volo.Abp.TextTemplating;

namespace IxbeRio.ScapCommon.Scap;

public interface IScapManager<TScapIn> where TScapIn : class
{
    /// <summary>
    /// Runs the cases through the calculator and returns one result per case it answered, in the order of the cases.
    /// </summary>
    Task<TScapOut[]> CalculateAsync<TScapOut>(params TScapIn[] scapIns) where TScapOut : class, IScapOut, new();
}

/// <summary>
/// Takes the aircraft and engine type from the batch, prepares the working folder, the executable and the input
/// files, runs the executable, reads and deletes the job's files, parses each output with the parser of the
/// manager's module and binds it to the result type, matched to its case by the MISCLA identifier.
/// </summary>
public abstract class ScapManagerBase<TScapIn, TAcType, TEngineType, TCase> : DomainService, IScapManager<TScapIn>
    where TScapIn : class, IDividable, IHasUniIdentifier, IHasAirportId, IHasRunwayId, IHasQfuId
{
    protected ISettingProvider SettingProvider => LazyServiceProvider.LazyGetRequiredService<ISettingProvider>();

    protected ITemplateRenderer TemplateRenderer => LazyServiceProvider.LazyGetRequiredService<ITemplateRenderer>();

    protected virtual IScapCasesParser ScapCasesParser => LazyServiceProvider.LazyGetRequiredService<IEnumerable<IScapCasesParser>>()
        .First(parser => parser.GetType().Assembly == GetType().Assembly);

    protected abstract string TemplateName { get; }

    protected abstract CalculationStage CalculationStage { get; }

    public virtual async Task<TScapOut[]> CalculateAsync<TScapOut>(params TScapIn[] scapIns) where TScapOut : class, IScapOut, new()
    {
        var outputs = await ProcessAsync(new Dictionary<Guid, TScapIn[]> { [GuidGenerator.Create()] = scapIns }, GuidGenerator.Create());

        return outputs.Values
            .SelectMany(bytes => ScapCasesParser.Parse(bytes))
            .Select(scapCase => BindScapOut<TScapOut>(scapCase, scapIns))
            .OrderBy(result => Array.FindIndex(scapIns, scapIn => scapIn.UniIdentifier == result.Input?.UniIdentifier) is var i and >= 0 ? i : int.MaxValue)
            .Select(result => result.Output)
            .ToArray();
    }

    protected virtual async Task<IDictionary<string, byte[]>> ProcessAsync(IDictionary<Guid, TScapIn[]> dividedScapInsMap, Guid identifier)
    {
        var (acType, engineType) = FetchAcTypeAndEngineType(dividedScapInsMap.Values.SelectMany(scapIns => scapIns).ToArray());
        var workingDirectory = await PrepareWorkingDirectoryAsync(acType, engineType);
        var executablePath = await PrepareExecutableFileAsync(acType, engineType);
        var inputFiles = await PrepareScapFilesAsync(acType, engineType, dividedScapInsMap, identifier);
        try
        {
            await RunExecutableAsync(executablePath, (await GetProcessStartInfoArgumentsAsync(acType, engineType, identifier))!, workingDirectory);

            var outputDirectory = GetOutputFileWorkingDirectory(workingDirectory)!;
            var outputs = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            foreach (var fileName in GetOutputFileNames(workingDirectory, identifier))
            {
                outputs[fileName] = await File.ReadAllBytesAsync(Path.Combine(outputDirectory, fileName));
            }

            return outputs;
        }
        finally
        {
            DeleteFilesAfterProcess(workingDirectory, identifier, inputFiles.Keys);
        }
    }

    protected virtual async Task RunExecutableAsync(string executablePath, string arguments, string workingDirectory)
    {
        if (!OperatingSystem.IsWindows())
        {
            File.SetUnixFileMode(executablePath, File.GetUnixFileMode(executablePath) | UnixFileMode.UserExecute | UnixFileMode.GroupExecute | UnixFileMode.OtherExecute);
        }

        using var process = Process.Start(new ProcessStartInfo(executablePath, arguments)
        {
            WorkingDirectory = workingDirectory,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        })!;
        var standardOutput = process.StandardOutput.ReadToEndAsync();
        var standardError = process.StandardError.ReadToEndAsync();
        await process.WaitForExitAsync();
        if (process.ExitCode != 0)
        {
            throw new AbpException($"The {CalculationStage} calculator exited with code {process.ExitCode}: {await standardError}{await standardOutput}");
        }
    }

    /// <summary>
    /// ScapElement properties from the case's elements, ScapCollection properties from the items of the named
    /// array, the array named ArrayName into ScapItems, and the ids of the input whose UniIdentifier is MISCLA.
    /// </summary>
    protected virtual (TScapOut Output, TScapIn? Input) BindScapOut<TScapOut>(ScapCase scapCase, TScapIn[] scapIns) where TScapOut : class, IScapOut, new()
    {
        var scapOut = new TScapOut();
        var properties = typeof(TScapOut).GetProperties();
        foreach (var property in properties)
        {
            if (property.GetCustomAttribute<ScapElementAttribute>() is { } element && scapCase.ElementMap.TryGetValue(element.Name, out var scapElement))
            {
                property.SetValue(scapOut, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(scapElement.Value));
            }

            if (property.GetCustomAttribute<ScapCollectionAttribute>() is { } collection && scapCase.ArrayMap.TryGetValue(collection.ArrayName, out var items) &&
                property.GetValue(scapOut) is ICollection<string> texts)
            {
                foreach (var item in items.ItemMap.OrderBy(item => item.Key))
                {
                    texts.Add(string.Format(CultureInfo.InvariantCulture, collection.Format, item.Value.Value));
                }
            }
        }

        if (scapOut is IHasScapItems hasScapItems && scapCase.ArrayMap.TryGetValue(hasScapItems.ArrayName, out var array))
        {
            foreach (var item in array.ItemMap.OrderBy(item => item.Key))
            {
                hasScapItems.ScapItems.Add(item.Value);
            }
        }

        var uniIdentifier = properties.FirstOrDefault(p => p.Name == nameof(IHasUniIdentifier.UniIdentifier))?.GetValue(scapOut);
        var scapIn = scapIns.FirstOrDefault(scapIn => scapIn.UniIdentifier.Equals(uniIdentifier));
        if (scapIn != null)
        {
            properties.FirstOrDefault(p => p.Name == nameof(IHasAirportId.AirportId))?.SetValue(scapOut, scapIn.AirportId);
            properties.FirstOrDefault(p => p.Name == nameof(IHasRunwayId.RunwayId))?.SetValue(scapOut, scapIn.RunwayId);
            properties.FirstOrDefault(p => p.Name == nameof(IHasQfuId.QfuId))?.SetValue(scapOut, scapIn.QfuId);
        }

        return (scapOut, scapIn);
    }

    protected abstract (TAcType acType, TEngineType engineType) FetchAcTypeAndEngineType(params TScapIn[] scapIns);

    protected abstract string GetScapNameFunc(Guid identifier);

    protected virtual string GetScapInNameFunc(string scapName) => $"{scapName}.IN";

    protected abstract Task<string> PrepareWorkingDirectoryAsync(TAcType acType, TEngineType engineType);

    protected abstract Task<string> PrepareExecutableFileAsync(TAcType acType, TEngineType engineType);

    protected abstract Task<IDictionary<string, byte[]>> GetScapInputBytesMapAsync(IDictionary<Guid, TScapIn[]> dividedScapInsMap, Guid identifier);

    protected abstract Task<IDictionary<string, byte[]>> PrepareScapFilesAsync(TAcType acType, TEngineType engineType,
        IDictionary<Guid, TScapIn[]> dividedScapInsMap, Guid identifier);

    protected abstract Task<string?> GetProcessStartInfoArgumentsAsync(TAcType acType, TEngineType engineType, Guid identifier);

    protected abstract string? GetOutputFileWorkingDirectory(string workingDirectory);

    protected abstract string[] GetOutputFileNames(string workingDirectory, Guid identifier);

    protected abstract void DeleteFilesAfterProcess(string workingDirectory, Guid identifier, IEnumerable<string> fileNames);
}
