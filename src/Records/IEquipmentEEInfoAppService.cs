/*
 * Read-only services for infos and records, plus a today count per device group. The device-side
 * calls find a device by number and submit a scanned QR page URL, which returns the new record.
 */
using Volo.Abp.Application.Services;
using Zalvotia.Ics.EquipmentEE.Clients.Dtos;
using Zalvotia.Ics.EquipmentEE.Records.Dtos;

namespace Zalvotia.Ics.EquipmentEE.Records;

public interface IEquipmentEEInfoAppService : IReadOnlyAppService<EquipmentEEInfoDto, Guid, EquipmentEEInfoGetListInput>;

public interface IEquipmentEERecordAppService : IReadOnlyAppService<EquipmentEERecordDto, Guid, EquipmentEERecordGetListInput>
{
    Task<EquipmentEERecordCountDto> GetTodayCountAsync(Guid groupId);
}

public interface IEquipmentEEAppInfoAppService : IApplicationService
{
    Task<EquipmentEEClientDto> GetClientAsync(string deviceNo);
    Task<EquipmentEERecordDto> SubmitAsync(string deviceNo, string qrurl);
}
