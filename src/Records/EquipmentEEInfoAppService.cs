/*
 * Read-only query service for equipment info entities. It puts single get and paged list behind
 * one permission policy. The list narrows by optional substring filters.
 */
using Zalvotia.Ics.EquipmentEE.Records.Dtos;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.EquipmentEE.Records;

public class EquipmentEEInfoAppService : ReadOnlyAppService<EquipmentEEInfo, EquipmentEEInfoDto, Guid, EquipmentEEInfoGetListInput>, IEquipmentEEInfoAppService
{
    private readonly IEquipmentEEInfoRepository _repository;

    /// <summary>
    /// Both get and list require the same policy, so one grant covers viewing a single item and
    /// listing.
    /// </summary>
    protected override string GetPolicyName { get; set; } = "EquipmentEE.EquipmentEEInfo";
    protected override string GetListPolicyName { get; set; } = "EquipmentEE.EquipmentEEInfo";

    public EquipmentEEInfoAppService(IEquipmentEEInfoRepository repository) : base(repository)
    {
        _repository = repository;
    }

    /// <summary>
    /// Each filter applies only when its input is non-blank, and filters combine with AND. Name
    /// "pump" with Type "valve" keeps only rows whose name contains "pump" and whose type contains
    /// "valve". All-blank inputs return the base query unchanged.
    /// </summary>
    protected override async Task<IQueryable<EquipmentEEInfo>> CreateFilteredQueryAsync(EquipmentEEInfoGetListInput input)
    {
        return (await base.CreateFilteredQueryAsync(input))
            .WhereIf(!input.SrcId.IsNullOrWhiteSpace(), x => x.SrcId.Contains(input.SrcId!))
            .WhereIf(!input.Name.IsNullOrWhiteSpace(), x => x.Name.Contains(input.Name!))
            .WhereIf(!input.Type.IsNullOrWhiteSpace(), x => x.Type.Contains(input.Type!))
            .WhereIf(!input.Operation.IsNullOrWhiteSpace(), x => x.Operation.Contains(input.Operation!));
    }
}
