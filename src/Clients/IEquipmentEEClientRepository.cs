/*
 * Device repository contract adding a lookup by device number, which the EF repository matches
 * exactly against Code.
 */
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.EquipmentEE.Clients;

public interface IEquipmentEEClientRepository : IRepository<EquipmentEEClient, Guid>
{
    Task<EquipmentEEClient?> GetAsync(string deviceNo);
}

public interface IEquipmentEEClientGroupRepository : IRepository<EquipmentEEClientGroup, Guid>;
