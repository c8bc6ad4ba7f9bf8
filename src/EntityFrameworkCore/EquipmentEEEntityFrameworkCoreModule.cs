/*
 * Registers the SQLite context from the ConnectionStrings:Default setting and creates the database
 * schema from the model when the application initializes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.EquipmentEE.EntityFrameworkCore;

[DependsOn(typeof(EquipmentEEDomainModule))]
public class EquipmentEEEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context) =>
        context.Services.AddDbContext<EquipmentEEDbContext>(options =>
            options.UseSqlite(context.Services.GetConfiguration()["ConnectionStrings:Default"]));

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        // AddDbContext registers the context as scoped, so it is resolved inside a scope of its
        // own. EnsureCreated leaves a database that already has tables as it is.
        using var scope = context.ServiceProvider.CreateScope();
        scope.ServiceProvider.GetRequiredService<EquipmentEEDbContext>().Database.EnsureCreated();
    }
}
