// ABP stand-in: with no property injection, this registrar hands each app service its service provider.
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application.Services;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.Application;

public class AbpDddApplicationModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context) =>
        context.Services.AddConventionalRegistrar(new ApplicationServiceRegistrar());
}

public class ApplicationServiceRegistrar : ConventionalRegistrarBase
{
    public override void AddType(IServiceCollection services, Type type)
    {
        if (type.IsAbstract || !typeof(ApplicationService).IsAssignableFrom(type)) return;
        foreach (var serviceType in GetExposedServiceTypes(type))
            services.AddTransient(serviceType, provider =>
            {
                var service = (ApplicationService)ActivatorUtilities.CreateInstance(provider, type);
                service.LazyServiceProvider = provider.GetRequiredService<IAbpLazyServiceProvider>();
                return service;
            });
    }
}
