/*
 * Generic lookup, add, remove and save contract; the in-memory store applies adds and removes only
 * on SaveChangesAsync.
 */
namespace SelteTia.RecruitingProcess.Domain.Common;

public interface IRepository<TEntity, TId>
    where TEntity : class
{
    Task<TEntity?> GetByIdAsync(TId id, CancellationToken ct);
    Task AddAsync(TEntity entity, CancellationToken ct);
    void Remove(TEntity entity);
    Task SaveChangesAsync(CancellationToken ct);
}
