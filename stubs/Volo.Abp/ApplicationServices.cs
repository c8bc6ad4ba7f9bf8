// ABP stand-in: application services; a policy name that is set is checked, an unset one is not.
using System.Linq.Dynamic.Core;
using AutoMapper;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Authorization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.Application.Services;

public interface IApplicationService;

public interface IReadOnlyAppService<TDto, TKey, TGetListInput> : IApplicationService
{
    Task<TDto> GetAsync(TKey id);
    Task<PagedResultDto<TDto>> GetListAsync(TGetListInput input);
}

public interface ICrudAppService<TDto, TKey, TGetListInput, TCreateInput, TUpdateInput> : IReadOnlyAppService<TDto, TKey, TGetListInput>
{
    Task<TDto> CreateAsync(TCreateInput input);
    Task<TDto> UpdateAsync(TKey id, TUpdateInput input);
    Task DeleteAsync(TKey id);
}

public abstract class ApplicationService : IApplicationService
{
    public IAbpLazyServiceProvider LazyServiceProvider { get; set; } = null!;
    protected Type? LocalizationResource { get; set; }
    protected Type? ObjectMapperContext { get; set; }
    protected IMapper ObjectMapper => LazyServiceProvider.LazyGetRequiredService<IMapper>();
    protected ICurrentTenant CurrentTenant => LazyServiceProvider.LazyGetRequiredService<ICurrentTenant>();

    protected void CheckPolicy(string? policyName)
    {
        if (policyName != null) LazyServiceProvider.LazyGetRequiredService<PermissionChecker>().Check(policyName);
    }
}

public abstract class ReadOnlyAppService<TEntity, TDto, TKey, TGetListInput>(IRepository<TEntity, TKey> repository)
    : ApplicationService, IReadOnlyAppService<TDto, TKey, TGetListInput>
    where TEntity : Entity<TKey> where TGetListInput : PagedAndSortedResultRequestDto
{
    protected IRepository<TEntity, TKey> Repository { get; } = repository;
    protected virtual string? GetPolicyName { get; set; }
    protected virtual string? GetListPolicyName { get; set; }

    public virtual async Task<TDto> GetAsync(TKey id)
    {
        CheckPolicy(GetPolicyName);
        return ObjectMapper.Map<TEntity, TDto>(await Repository.GetAsync(id));
    }

    public virtual async Task<PagedResultDto<TDto>> GetListAsync(TGetListInput input)
    {
        CheckPolicy(GetListPolicyName);
        var query = await CreateFilteredQueryAsync(input);
        var sorted = input.Sorting.IsNullOrWhiteSpace() ? query.OrderBy(x => x.Id) : query.OrderBy(input.Sorting!);
        // Runs synchronously, whereas ABP's ReadOnlyAppService awaits its async executer for the
        // count and the page.
        var items = sorted.Skip(input.SkipCount).Take(input.MaxResultCount).ToList();
        return new PagedResultDto<TDto>(query.Count(), items.Select(ObjectMapper.Map<TEntity, TDto>).ToList());
    }

    protected virtual async Task<IQueryable<TEntity>> CreateFilteredQueryAsync(TGetListInput input) => await Repository.GetQueryableAsync();
}

public abstract class CrudAppService<TEntity, TDto, TKey, TGetListInput, TCreateInput, TUpdateInput>(IRepository<TEntity, TKey> repository)
    : ReadOnlyAppService<TEntity, TDto, TKey, TGetListInput>(repository), ICrudAppService<TDto, TKey, TGetListInput, TCreateInput, TUpdateInput>
    where TEntity : Entity<TKey> where TGetListInput : PagedAndSortedResultRequestDto
{
    protected virtual string? CreatePolicyName { get; set; }
    protected virtual string? UpdatePolicyName { get; set; }
    protected virtual string? DeletePolicyName { get; set; }

    public virtual async Task<TDto> CreateAsync(TCreateInput input)
    {
        CheckPolicy(CreatePolicyName);
        // ABP's CrudAppService sets a new entity's Id and TenantId here; this stub sets neither.
        // The tenant comes from the stub Entity constructor and the Id from EF Core.
        return ObjectMapper.Map<TEntity, TDto>(await Repository.InsertAsync(ObjectMapper.Map<TCreateInput, TEntity>(input)));
    }

    public virtual async Task<TDto> UpdateAsync(TKey id, TUpdateInput input)
    {
        CheckPolicy(UpdatePolicyName);
        var entity = ObjectMapper.Map(input, await Repository.GetAsync(id));
        return ObjectMapper.Map<TEntity, TDto>(await Repository.UpdateAsync(entity));
    }

    public virtual async Task DeleteAsync(TKey id)
    {
        CheckPolicy(DeletePolicyName);
        await Repository.DeleteAsync(id);
    }
}
