/*
 * Follows the same pattern for EquipmentEEClientGroup records: ABP's CrudAppService supplies
 * create, read, update, delete and paged listing, and list requests pass through
 * CreateFilteredQueryAsync here before sorting and paging.
 */
using Zalvotia.Ics.EquipmentEE.Clients.Dtos;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.EquipmentEE.Clients;

public class EquipmentEEClientGroupAppService : CrudAppService<EquipmentEEClientGroup, EquipmentEEClientGroupDto, Guid , EquipmentEEClientGroupGetListInput , CreateUpdateEquipmentEEClientGroupDto , CreateUpdateEquipmentEEClientGroupDto>, IEquipmentEEClientGroupAppService
{
    private readonly IEquipmentEEClientGroupRepository _repository;
    /// <summary>
    /// ABP checks these permission names before the inherited create, update and delete methods for
    /// groups run.
    /// </summary>
    protected override string CreatePolicyName { get; set; } = "EquipmentEE.EquipmentEEClientGroup.Create";
    protected override string UpdatePolicyName { get; set; } = "EquipmentEE.EquipmentEEClientGroup.Update";
    protected override string DeletePolicyName { get; set; } = "EquipmentEE.EquipmentEEClientGroup.Delete";

    public EquipmentEEClientGroupAppService(IEquipmentEEClientGroupRepository repository) : base(repository)
    {
        _repository = repository;

    }

    /// <summary>
    /// Crear el query para que en la data traiga lo que se pide
    /// </summary>
    /// <param name="input">los valores del filtro</param>
    protected override async Task<IQueryable<EquipmentEEClientGroup>> CreateFilteredQueryAsync(EquipmentEEClientGroupGetListInput input)
    {
        // Name filters by substring when it isn't blank. Remark needs an exact match and is
        // skipped only at its type's default, so when neither is given the base query comes back
        // unchanged.
        return (await base.CreateFilteredQueryAsync(input))
                               .WhereIf(!string.IsNullOrWhiteSpace(input.Name), x => x.Name.Contains(input.Name))
                               .WhereIf(input.Remark != default, x => x.Remark == input.Remark);
    }

}
