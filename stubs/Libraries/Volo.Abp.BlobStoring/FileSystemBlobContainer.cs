// Stand-in for ABP's Volo.Abp.BlobStoring and Volo.Abp.BlobStoring.FileSystem packages (not served here): a blob
// container of a container type stored as files under "<BlobStoring:FileSystem:BasePath>/<container type name>/".
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.BlobStoring;

public class AbpBlobStoringModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // Every typed container here is a file-system container, while ABP's IBlobContainer<T>
        // goes through a container that picks its provider from AbpBlobStoringOptions.
        context.Services.AddTransient(typeof(IBlobContainer<>), typeof(FileSystemBlobContainer<>));
    }
}

public class BlobAlreadyExistsException : AbpException
{
    public BlobAlreadyExistsException(string message) : base(message)
    {
    }
}

public interface IBlobContainer<TContainer> where TContainer : class
{
    Task SaveAsync(string name, byte[] bytes, bool overrideExisting = false, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(string name, CancellationToken cancellationToken = default);

    Task<bool> ExistsAsync(string name, CancellationToken cancellationToken = default);

    Task<Stream> GetAsync(string name, CancellationToken cancellationToken = default);
}

public class FileSystemBlobContainer<TContainer> : IBlobContainer<TContainer> where TContainer : class
{
    protected string ContainerPath { get; }

    public FileSystemBlobContainer(IConfiguration configuration)
    {
        var basePath = configuration["BlobStoring:FileSystem:BasePath"] ?? Path.Combine(Path.GetTempPath(), "abp-blobs");
        // There is no tenant folder, so all tenants share one container folder; ABP's file system
        // provider separates host and tenant blobs in the path.
        ContainerPath = Path.Combine(basePath, typeof(TContainer).Name);
    }

    protected virtual string GetFilePath(string name) => Path.Combine(ContainerPath, name);

    public virtual async Task SaveAsync(string name, byte[] bytes, bool overrideExisting = false, CancellationToken cancellationToken = default)
    {
        var filePath = GetFilePath(name);
        if (!overrideExisting && File.Exists(filePath))
        {
            throw new BlobAlreadyExistsException($"Saving BLOB '{name}' does already exists in the container '{typeof(TContainer).Name}'! Set overrideExisting to true to override it.");
        }

        Directory.CreateDirectory(ContainerPath);
        await File.WriteAllBytesAsync(filePath, bytes, cancellationToken);
    }

    public virtual Task<bool> DeleteAsync(string name, CancellationToken cancellationToken = default)
    {
        var filePath = GetFilePath(name);
        var existed = File.Exists(filePath);
        File.Delete(filePath);
        return Task.FromResult(existed);
    }

    public virtual Task<bool> ExistsAsync(string name, CancellationToken cancellationToken = default) => Task.FromResult(File.Exists(GetFilePath(name)));

    public virtual async Task<Stream> GetAsync(string name, CancellationToken cancellationToken = default)
    {
        var filePath = GetFilePath(name);
        if (!File.Exists(filePath))
        {
            throw new AbpException($"Could not find the requested BLOB '{name}' in the container '{typeof(TContainer).Name}'!");
        }

        return new MemoryStream(await File.ReadAllBytesAsync(filePath, cancellationToken));
    }
}
