// ABP stand-in: repositories, on EF Core.
namespace Volo.Abp.Domain.Repositories;

public interface IRepository<TEntity, TKey> : ITransientDependency
{
    AsyncQueryableExecuter AsyncExecuter => new();
    Task<IQueryable<TEntity>> GetQueryableAsync();
    Task<TEntity> GetAsync(TKey id);
    Task<List<TEntity>> GetListAsync();
    Task<TEntity> InsertAsync(TEntity entity);
    Task<TEntity> UpdateAsync(TEntity entity);
    Task DeleteAsync(TKey id);
}

public class AsyncQueryableExecuter
{
    public Task<int> CountAsync<T>(IQueryable<T> queryable) => queryable.CountAsync();
    public Task<List<T>> ToListAsync<T>(IQueryable<T> queryable) => queryable.ToListAsync();
}

public abstract class EfCoreRepository<TDbContext, TEntity, TKey>(TDbContext dbContext) : IRepository<TEntity, TKey>
    where TDbContext : DbContext where TEntity : class
{
    protected TDbContext DbContext { get; } = dbContext;

    public Task<IQueryable<TEntity>> GetQueryableAsync() => Task.FromResult<IQueryable<TEntity>>(DbContext.Set<TEntity>());

    public async Task<TEntity> GetAsync(TKey id) =>
        await DbContext.Set<TEntity>().FindAsync(id) ?? throw new EntityNotFoundException(typeof(TEntity), id);

    public Task<List<TEntity>> GetListAsync() => DbContext.Set<TEntity>().ToListAsync();

    /// <summary>
    /// Saves at once; ABP waits for the unit of work unless autoSave is set.
    /// </summary>
    public Task<TEntity> InsertAsync(TEntity entity) => SaveAsync(DbContext.Add(entity).Entity);

    public Task<TEntity> UpdateAsync(TEntity entity) => SaveAsync(DbContext.Update(entity).Entity);

    /// <summary>
    /// A missing id throws here; ABP's delete by id just returns.
    /// </summary>
    public async Task DeleteAsync(TKey id) => await SaveAsync(DbContext.Remove(await GetAsync(id)).Entity);

    private async Task<TEntity> SaveAsync(TEntity entity)
    {
        await DbContext.SaveChangesAsync();
        return entity;
    }
}
