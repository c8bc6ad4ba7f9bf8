/*
 * Info and record repositories with only the base members, implemented over EF Core.
 */
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.EquipmentEE.Records;

public interface IEquipmentEEInfoRepository : IRepository<EquipmentEEInfo, Guid>;

public interface IEquipmentEERecordRepository : IRepository<EquipmentEERecord, Guid>;
