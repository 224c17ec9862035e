// Stand-in for the maker's IxbeRio.ZmvbMissia library: enum display names and local paths of blob files.
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Microsoft.Extensions.Configuration;
using Volo.Abp.DependencyInjection;

namespace IxbeRio.ZmvbMissia.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The [Display] name of the member, else its name.
        /// </summary>
        public static string DisplayNameOrStringValue(this Enum value) =>
            value.GetType().GetField(value.ToString())?.GetCustomAttribute<DisplayAttribute>()?.GetName() ?? value.ToString();
    }
}

namespace IxbeRio.ZmvbMissia.FileBlobStoring
{
    public interface IBlobFilePathCalculator
    {
        /// <summary>
        /// The local file of a blob: "&lt;basePath&gt;/&lt;container&gt;/&lt;id&gt;/&lt;blobName&gt;"; a null basePath takes the
        /// file-system blob storing folder ("BlobStoring:FileSystem:BasePath").
        /// </summary>
        string Calculate<TContainer>(Guid id, string blobName, string? basePath, bool createDirectory);
    }

    public class BlobFilePathCalculator : IBlobFilePathCalculator, ITransientDependency
    {
        private readonly IConfiguration _configuration;

        public BlobFilePathCalculator(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public string Calculate<TContainer>(Guid id, string blobName, string? basePath, bool createDirectory)
        {
            var directory = Path.Combine(basePath ?? _configuration["BlobStoring:FileSystem:BasePath"] ?? Path.Combine(Path.GetTempPath(), "abp-blobs"),
                typeof(TContainer).Name, id.ToString("N"));
            if (createDirectory)
            {
                Directory.CreateDirectory(directory);
            }

            return Path.Combine(directory, blobName);
        }
    }
}
