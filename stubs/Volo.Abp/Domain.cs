// ABP stand-in: repositories over EF Core; there is no unit of work, so each call saves at once.
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;

namespace Volo.Abp.Domain.Repositories;

public interface IRepository<TEntity, TKey> where TEntity : Entity<TKey>
{
    Task<TEntity> GetAsync(TKey id);
    Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate);
    Task<TEntity?> FirstOrDefaultAsync(Expression<Func<TEntity, bool>> predicate);
    Task<TEntity> InsertAsync(TEntity entity);
    Task<TEntity> UpdateAsync(TEntity entity);
    Task DeleteAsync(TKey id);
    Task<IQueryable<TEntity>> GetQueryableAsync();
}

public abstract class EfCoreRepository<TEntity, TKey>(DbContext dbContext) : IRepository<TEntity, TKey>, ITransientDependency
    where TEntity : Entity<TKey>
{
    private DbSet<TEntity> DbSet => dbContext.Set<TEntity>();

    public async Task<TEntity> GetAsync(TKey id) =>
        await DbSet.FindAsync(id) ?? throw new EntityNotFoundException(typeof(TEntity), id);

    public Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate) => DbSet.Where(predicate).ToListAsync();

    public Task<TEntity?> FirstOrDefaultAsync(Expression<Func<TEntity, bool>> predicate) => DbSet.FirstOrDefaultAsync(predicate);

    /// <summary>
    /// Assigns no Id, unlike ABP, which gives an empty Guid key a sequential GUID on insert; EF
    /// Core generates it on Add.
    /// </summary>
    public Task<TEntity> InsertAsync(TEntity entity) => SaveAsync(DbSet.Add(entity).Entity);

    public Task<TEntity> UpdateAsync(TEntity entity) => SaveAsync(DbSet.Update(entity).Entity);

    public async Task DeleteAsync(TKey id)
    {
        if (await DbSet.FindAsync(id) is { } entity) await SaveAsync(DbSet.Remove(entity).Entity);
    }

    public Task<IQueryable<TEntity>> GetQueryableAsync() => Task.FromResult<IQueryable<TEntity>>(DbSet);

    private async Task<TEntity> SaveAsync(TEntity entity)
    {
        await dbContext.SaveChangesAsync();
        return entity;
    }
}
