/*
 * Device-facing service that records a QR scan from a registered client device. It looks up the
 * client by device number and switches to the client's tenant. It reuses or creates the scanned
 * equipment info, then writes a scan record. That record copies the info's details and the
 * client's direction.
 */
using Zalvotia.Ics.EquipmentEE.Clients;
using Zalvotia.Ics.EquipmentEE.Clients.Dtos;
using Zalvotia.Ics.EquipmentEE.Records.Dtos;
using HtmlAgilityPack;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Uow;

namespace Zalvotia.Ics.EquipmentEE.Records;

public class EquipmentEEAppInfoAppService(GlafService glafService, IEquipmentEEClientRepository clientRepository, IEquipmentEERecordRepository recordRepository, IEquipmentEEInfoRepository infoRepository)
    : EquipmentEEAppService, IEquipmentEEAppInfoAppService
{
    private readonly GlafService _glafService = glafService;
    private readonly IEquipmentEEClientRepository _clientRepository = clientRepository;
    private readonly IEquipmentEERecordRepository _recordRepository = recordRepository;
    private readonly IEquipmentEEInfoRepository _infoRepository = infoRepository;


    /// <summary>
    /// Read-only lookup that turns an unregistered device number into a user-facing error rather
    /// than returning null.
    /// </summary>
    public virtual async Task<EquipmentEEClientDto> GetClientAsync(string deviceNo)
    {
        var client = await _clientRepository.GetAsync(deviceNo);
        if (client == null)
        {
            // The user-facing message names the device number as unregistered.
            throw new UserFriendlyException($"设备号【{deviceNo}】未注册");
        }
        return ObjectMapper.Map<EquipmentEEClient, EquipmentEEClientDto>(client);
    }

    /// <summary>
    /// Runs in one unit of work, so an info insert and its record insert commit together or not at
    /// all.
    /// </summary>
    [UnitOfWork]
    public virtual async Task<EquipmentEERecordDto> SubmitAsync(string deviceNo, string qrurl)
    {
        var client = await _clientRepository.GetAsync(deviceNo);
        if (client == null)
        {
            throw new UserFriendlyException($"设备号【{deviceNo}】未注册");
        }

        // The client lookup happens before this scope. Inside it, the info search and both inserts
        // are scoped to the client's tenant. Disposing the scope restores the previous tenant.
        using (CurrentTenant.Change(client.TenantId))
        {
            // Info is reused by exact URL match, so only the first scan of a URL triggers the
            // remote fetch and an insert.
            var info = await _infoRepository.FirstOrDefaultAsync(x => x.QrUrl == qrurl);
            if (info == null)
            {
                // A null result means the URL could not be resolved. The error then aborts the
                // unit of work before anything is written.
                var glafModel = await _glafService.GetAsync(qrurl);
                if (glafModel == null)
                {
                    throw new UserFriendlyException($"二维码信息获取失败：{qrurl}");
                }
                info = ObjectMapper.Map<CreateEquipmentEEInfoDto, EquipmentEEInfo>(new CreateEquipmentEEInfoDto()
                {
                    SrcId = glafModel.id,
                    Name = glafModel.devicename,
                    Type = glafModel.device_type,
                    Operation = glafModel.operation_staff,
                    QrUrl = qrurl,
                    QrJson = glafModel.json
                });
                // The inserted entity is kept because its Id is stored on the record below.
                info = await _infoRepository.InsertAsync(info);
            }

            // Name, type and operation are copied from the info at scan time. Direction comes from
            // the client's setting, and RecordTime uses the server's local clock.
            var record = ObjectMapper.Map<CreateEquipmentEERecordDto, EquipmentEERecord>(new CreateEquipmentEERecordDto()
            {
                ClientId = client.Id,
                InfoId = info.Id,
                RecordTime = DateTime.Now,
                Name = info.Name,
                Type = info.Type,
                Operation = info.Operation,
                QrUrl = qrurl,
                Direction = client.Direction
            });
            record = await _recordRepository.InsertAsync(record);

            return ObjectMapper.Map<EquipmentEERecord, EquipmentEERecordDto>(record);
        }
    }
}
