using Volo.Abp.Modularity;

namespace Zalvotia.Ics.EquipmentEE;

public class EquipmentEEApplicationContractsModule : AbpModule;
