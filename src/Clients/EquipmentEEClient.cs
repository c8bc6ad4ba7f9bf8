/*
 * Multi-tenant aggregates for a device and a device group. Lookups by device number match the
 * device's Code, and the device refers to its group only by a plain Guid.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Zalvotia.Ics.EquipmentEE.Enums;

namespace Zalvotia.Ics.EquipmentEE.Clients;

public class EquipmentEEClient : AggregateRoot<Guid>, IMultiTenant
{
    public string Name { get; set; } = null!;
    public string Code { get; set; } = null!;
    public EquipmentEEDirection Direction { get; set; }
    public Guid? GroupId { get; set; }
    public Guid? TenantId { get; set; }
}

public class EquipmentEEClientGroup : AggregateRoot<Guid>, IMultiTenant
{
    public string Name { get; set; } = null!;
    public string? Remark { get; set; }
    public Guid? TenantId { get; set; }
}
