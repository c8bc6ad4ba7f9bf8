/*
 * CRUD contracts for devices and groups, each using one DTO for both create and update. Program's
 * MapCrud serves them under /api/app/equipment-ee-client and /api/app/equipment-ee-client-group.
 */
using Volo.Abp.Application.Services;
using Zalvotia.Ics.EquipmentEE.Clients.Dtos;

namespace Zalvotia.Ics.EquipmentEE.Clients;

public interface IEquipmentEEClientAppService : ICrudAppService<EquipmentEEClientDto, Guid, EquipmentEEClientGetListInput,
    CreateUpdateEquipmentEEClientDto, CreateUpdateEquipmentEEClientDto>;

public interface IEquipmentEEClientGroupAppService : ICrudAppService<EquipmentEEClientGroupDto, Guid, EquipmentEEClientGroupGetListInput,
    CreateUpdateEquipmentEEClientGroupDto, CreateUpdateEquipmentEEClientGroupDto>;
