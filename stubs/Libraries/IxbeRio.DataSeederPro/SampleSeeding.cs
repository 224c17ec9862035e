// Stand-in for the maker's IxbeRio.DataSeederPro abstractions: whether sample data is wanted, from configuration.
using Microsoft.Extensions.Configuration;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace IxbeRio.DataSeederPro
{
    public class DataSeederProAbstractionModule : AbpModule
    {
    }
}

namespace IxbeRio.DataSeederPro.Sample
{
    public interface ISampleSeeding
    {
        Task<bool> ShouldSeedSampleDataAsync(Guid? tenantId);
    }

    /// <summary>
    /// "DataSeederPro:SampleSeeding" (true or false, off when not given) switches sample data on for every tenant.
    /// </summary>
    public class ConfigurationSampleSeeding : ISampleSeeding, ITransientDependency
    {
        private readonly IConfiguration _configuration;

        public ConfigurationSampleSeeding(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public Task<bool> ShouldSeedSampleDataAsync(Guid? tenantId) =>
            Task.FromResult(bool.TryParse(_configuration["DataSeederPro:SampleSeeding"], out var on) && on);
    }
}
