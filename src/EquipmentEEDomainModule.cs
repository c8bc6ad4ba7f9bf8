/*
 * Empty ABP modules; the EF module declares a dependency on the domain one.
 */
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.EquipmentEE;

public class EquipmentEEDomainModule : AbpModule;

public class EquipmentEEApplicationContractsModule : AbpModule;
