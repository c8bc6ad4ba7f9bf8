/*
 * ABP module that wires the application layer onto the domain and contract modules. It also
 * registers AutoMapper with this assembly's profiles.
 */
using Zalvotia.Ics.EquipmentEE.Localization;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application;
using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.EquipmentEE;

[DependsOn(
    typeof(EquipmentEEDomainModule),
	typeof(EquipmentEEApplicationContractsModule),
    typeof(AbpDddApplicationModule),
    typeof(AbpAutoMapperModule)
    )]
public class EquipmentEEApplicationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // Registers the AutoMapper-backed object mapper for this module's context, which the base
        // service selects through ObjectMapperContext.
        context.Services.AddAutoMapperObjectMapper<EquipmentEEApplicationModule>();
        Configure<AbpAutoMapperOptions>(options =>
        {
            // With validate on, an unmatched member under each profile's MemberList setting fails
            // configuration rather than mapping silently.
            options.AddMaps<EquipmentEEApplicationModule>(validate: true);

        });
    }
}
