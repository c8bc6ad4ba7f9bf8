/*
 * Multi-tenant aggregates for equipment and for scans of it. An info is reused when the same
 * source id is scanned again. Each scan adds a record that points to its device and info by plain
 * Guids, and that carries the item's name and the device's direction.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Zalvotia.Ics.EquipmentEE.Enums;

namespace Zalvotia.Ics.EquipmentEE.Records;

public class EquipmentEEInfo : AggregateRoot<Guid>, IMultiTenant
{
    public string? SrcId { get; set; }
    public string? Name { get; set; }
    public string? Type { get; set; }
    public string? Operation { get; set; }
    public string? QrUrl { get; set; }
    public string? QrJson { get; set; }
    public Guid? TenantId { get; set; }
}

public class EquipmentEERecord : AggregateRoot<Guid>, IMultiTenant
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
