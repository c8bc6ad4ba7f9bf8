/*
 * EF Core repositories for the four aggregates, each built on the same base over the injected
 * context. Only the device repository adds a query of its own.
 */
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.EquipmentEE.Clients;
using Zalvotia.Ics.EquipmentEE.Records;

namespace Zalvotia.Ics.EquipmentEE.EntityFrameworkCore;

public class EquipmentEEClientRepository(EquipmentEEDbContext dbContext)
    : EfCoreRepository<EquipmentEEClient, Guid>(dbContext), IEquipmentEEClientRepository
{
    /// <summary>
    /// Exact match on Code. Gives null when no device has that code, and whichever row comes first
    /// when several share it.
    /// </summary>
    public Task<EquipmentEEClient?> GetAsync(string deviceNo) => FirstOrDefaultAsync(x => x.Code == deviceNo);
}

public class EquipmentEEClientGroupRepository(EquipmentEEDbContext dbContext)
    : EfCoreRepository<EquipmentEEClientGroup, Guid>(dbContext), IEquipmentEEClientGroupRepository;

public class EquipmentEEInfoRepository(EquipmentEEDbContext dbContext)
    : EfCoreRepository<EquipmentEEInfo, Guid>(dbContext), IEquipmentEEInfoRepository;

public class EquipmentEERecordRepository(EquipmentEEDbContext dbContext)
    : EfCoreRepository<EquipmentEERecord, Guid>(dbContext), IEquipmentEERecordRepository;
