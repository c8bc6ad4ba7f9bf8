/*
 * Exposes create, read, update, delete and filtered paged listing of EquipmentEEClient records
 * through ABP's CrudAppService, which runs CreateFilteredQueryAsync before sorting and paging list
 * requests.
 */
using Zalvotia.Ics.EquipmentEE.Clients.Dtos;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.EquipmentEE.Clients;

public class EquipmentEEClientAppService : CrudAppService<EquipmentEEClient, EquipmentEEClientDto, Guid , EquipmentEEClientGetListInput , CreateUpdateEquipmentEEClientDto , CreateUpdateEquipmentEEClientDto>, IEquipmentEEClientAppService
{
    private readonly IEquipmentEEClientRepository _repository;
    /// <summary>
    /// ABP checks these permission names before the inherited create, update and delete methods
    /// run.
    /// </summary>
    protected override string CreatePolicyName { get; set; } = "EquipmentEE.EquipmentEEClient.Create";
    protected override string UpdatePolicyName { get; set; } = "EquipmentEE.EquipmentEEClient.Update";
    protected override string DeletePolicyName { get; set; } = "EquipmentEE.EquipmentEEClient.Delete";

    public EquipmentEEClientAppService(IEquipmentEEClientRepository repository) : base(repository)
    {
        _repository = repository;

    }

    /// <summary>
    /// Crear el query para que en la data traiga lo que se pide
    /// </summary>
    /// <param name="input">los valores del filtro</param>
    protected override async Task<IQueryable<EquipmentEEClient>> CreateFilteredQueryAsync(EquipmentEEClientGetListInput input)
    {
        // Each WhereIf applies only when its test holds. Name and Code match as substrings ("ab"
        // matches "slab"), and Direction and GroupId match exactly. A blank text or a default
        // value adds no filter, so the default value itself can't be searched for.
        return (await base.CreateFilteredQueryAsync(input))
                               .WhereIf(!string.IsNullOrWhiteSpace(input.Name), x => x.Name.Contains(input.Name))
                               .WhereIf(!string.IsNullOrWhiteSpace(input.Code), x => x.Code.Contains(input.Code))
                               .WhereIf(input.Direction != default, x => x.Direction == input.Direction)
                               .WhereIf(input.GroupId != default, x => x.GroupId == input.GroupId);
    }

}
