/*
 * Request and response shapes for devices and device groups: one DTO returned, one taken by both
 * create and update, and one holding list filters. The filter classes extend the paged-and-sorted
 * request, and FromQuery fills all their properties from the query string.
 */
using Volo.Abp.Application.Dtos;
using Zalvotia.Ics.EquipmentEE.Enums;

namespace Zalvotia.Ics.EquipmentEE.Clients.Dtos;

public class EquipmentEEClientDto : EntityDto<Guid>
{
    public string Name { get; set; } = null!;
    public string Code { get; set; } = null!;
    public EquipmentEEDirection Direction { get; set; }
    public Guid? GroupId { get; set; }
}

public class CreateUpdateEquipmentEEClientDto
{
    public string Name { get; set; } = null!;
    public string Code { get; set; } = null!;
    public EquipmentEEDirection Direction { get; set; }
    public Guid? GroupId { get; set; }
}

public class EquipmentEEClientGetListInput : PagedAndSortedResultRequestDto
{
    public string? Name { get; set; }
    public string? Code { get; set; }
    /// <summary>
    /// Null when the query omits Direction or leaves it empty; FromQuery accepts either 1 or In.
    /// </summary>
    public EquipmentEEDirection? Direction { get; set; }
    public Guid? GroupId { get; set; }
}

public class EquipmentEEClientGroupDto : EntityDto<Guid>
{
    public string Name { get; set; } = null!;
    public string? Remark { get; set; }
}

public class CreateUpdateEquipmentEEClientGroupDto
{
    public string Name { get; set; } = null!;
    public string? Remark { get; set; }
}

public class EquipmentEEClientGroupGetListInput : PagedAndSortedResultRequestDto
{
    public string? Name { get; set; }
    public string? Remark { get; set; }
}
