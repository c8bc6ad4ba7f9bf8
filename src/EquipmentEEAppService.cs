/*
 * Base class for this module's application services, fixing the localization resource and
 * object-mapper context that derived services inherit.
 */
using Zalvotia.Ics.EquipmentEE.Localization;
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.EquipmentEE;

public abstract class EquipmentEEAppService : ApplicationService
{
    protected EquipmentEEAppService()
    {
        LocalizationResource = typeof(EquipmentEEResource);
        // Points ObjectMapper at the mapper registered for the application module, so derived
        // services use this module's profiles.
        ObjectMapperContext = typeof(EquipmentEEApplicationModule);
    }
}
