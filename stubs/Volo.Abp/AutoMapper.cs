// ABP stand-in: AutoMapper integration; AutoMapper's IMapper is the one object mapper for every context.
using System.Reflection;
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Modularity;

namespace Volo.Abp.AutoMapper;

public class AbpAutoMapperOptions
{
    public List<(Assembly Assembly, bool Validate)> Maps { get; } = [];
    public void AddMaps<TModule>(bool validate = false) => Maps.Add((typeof(TModule).Assembly, validate));
}

public class AbpAutoMapperModule : AbpModule;

public static class AbpAutoMapperServiceCollectionExtensions
{
    public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services) =>
        services.AddSingleton(provider =>
        {
            var maps = provider.GetRequiredService<IOptions<AbpAutoMapperOptions>>().Value.Maps;
            var configuration = new MapperConfiguration(x => x.AddMaps(maps.Select(m => m.Assembly)));
            // One validating assembly validates every map, whereas ABP validates only the profiles
            // added with validate set.
            if (maps.Any(m => m.Validate)) configuration.AssertConfigurationIsValid();
            return configuration.CreateMapper();
        });
}
