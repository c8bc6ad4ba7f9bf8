/*
 * Shapes for equipment infos, which hold what a scanned QR page describes, for scan records, and
 * for today's count per group. A record carries its device and info ids, the scan time,
 * descriptive fields and the device's direction. The filter classes extend the paged-and-sorted
 * request and are filled by FromQuery.
 */
using Volo.Abp.Application.Dtos;
using Zalvotia.Ics.EquipmentEE.Enums;

namespace Zalvotia.Ics.EquipmentEE.Records.Dtos;

public class EquipmentEEInfoDto : EntityDto<Guid>
{
    public string? SrcId { get; set; }
    public string? Name { get; set; }
    public string? Type { get; set; }
    public string? Operation { get; set; }
    public string? QrUrl { get; set; }
    public string? QrJson { get; set; }
}

public class CreateEquipmentEEInfoDto
{
    public string? SrcId { get; set; }
    public string? Name { get; set; }
    public string? Type { get; set; }
    public string? Operation { get; set; }
    public string? QrUrl { get; set; }
    public string? QrJson { get; set; }
}

public class UpdateEquipmentEEInfoDto : CreateEquipmentEEInfoDto;

public class EquipmentEEInfoGetListInput : PagedAndSortedResultRequestDto
{
    public string? SrcId { get; set; }
    public string? Name { get; set; }
    public string? Type { get; set; }
    public string? Operation { get; set; }
}

public class EquipmentEERecordDto : EntityDto<Guid>
{
    public Guid ClientId { get; set; }
    public Guid InfoId { get; set; }
    public DateTime RecordTime { get; set; }
    public string? Name { get; set; }
    public string? Type { get; set; }
    public string? Operation { get; set; }
    public string? QrUrl { get; set; }
    public EquipmentEEDirection Direction { get; set; }
    public Guid? TenantId { get; set; }
}

public class CreateEquipmentEERecordDto
{
    public Guid ClientId { get; set; }
    public Guid InfoId { get; set; }
    public DateTime RecordTime { get; set; }
    public string? Name { get; set; }
    public string? Type { get; set; }
    public string? Operation { get; set; }
    public string? QrUrl { get; set; }
    public EquipmentEEDirection Direction { get; set; }
}

public class UpdateEquipmentEERecordDto : CreateEquipmentEERecordDto;

public class EquipmentEERecordGetListInput : PagedAndSortedResultRequestDto
{
    /// <summary>
    /// Filters by the group of the recording device. In the tests, Direction=2 with a group id
    /// counts only that group's Out device, not an Out device outside the group.
    /// </summary>
    public Guid? ClientGroupId { get; set; }
    public Guid? InfoId { get; set; }
    public DateTime? RecordTimeStart { get; set; }
    /// <summary>
    /// The tests send these in DateTime's sortable "s" format. An end at today's midnight matches
    /// none of the records made during the test.
    /// </summary>
    public DateTime? RecordTimeEnd { get; set; }
    public string? Name { get; set; }
    public string? Type { get; set; }
    public string? Operation { get; set; }
    public EquipmentEEDirection? Direction { get; set; }
}

/// <summary>
/// In the tests, the scans Out, In, In, Out of one item at one group's devices give In 1, Out 1 and
/// Current 0. The leading Out and the repeated In are not counted.
/// </summary>
public class EquipmentEERecordCountDto
{
    public int In { get; set; }
    public int Out { get; set; }
    public int Current { get; set; }
}
