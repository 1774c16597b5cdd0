/*
 * Generic create, update and delete flow over a repository, with virtual hooks that let subclasses
 * validate, build, change and map entities. Each public method loads or builds the entity and runs
 * its validation hook before the repository is changed. A failed hook returns a Result with the
 * hook's code and message, and nothing is saved. Subclasses must supply the entity factory, the
 * update step and the read mapping.
 */
using SelteTia.RecruitingProcess.Domain.Common;

namespace SelteTia.RecruitingProcess.Application.Common;

/// <summary>
/// Base CRUD tipizzata (nessun ORM/infra).
/// Estendibile per regole specifiche e per mapping Entity->ReadModel.
/// </summary>
public abstract class CrudServiceBase<TEntity, TId, TInput, TRead>
    where TEntity : class
{
    private readonly IRepository<TEntity, TId> repo;

    protected CrudServiceBase(IRepository<TEntity, TId> repo)
    {
        this.repo = repo;
    }

    /// <summary>
    /// Order matters: validation sees only the input, and the entity is built next.
    /// BeforeSaveCreateAsync can still abort before AddAsync, and AfterSaveCreateAsync runs only
    /// after SaveChangesAsync, with no way to report failure.
    /// </summary>
    public async Task<Result<TRead>> CreateAsync(TInput input, CancellationToken ct = default)
    {
        var validation = await ValidateCreateAsync(input, ct);
        if (!validation.IsSuccess)
            return Result<TRead>.Fail(validation.Error!.Code, validation.Error.Message);

        var entity = await CreateEntityAsync(input, ct);

        var beforeSave = await BeforeSaveCreateAsync(entity, input, ct);
        if (!beforeSave.IsSuccess)
            return Result<TRead>.Fail(beforeSave.Error!.Code, beforeSave.Error.Message);

        await repo.AddAsync(entity, ct);
        await repo.SaveChangesAsync(ct);

        await AfterSaveCreateAsync(entity, input, ct);

        return Result<TRead>.Ok(ToReadModel(entity));
    }

    public async Task<Result<TRead>> UpdateAsync(TId id, TInput input, CancellationToken ct = default)
    {
        var entity = await repo.GetByIdAsync(id, ct);
        if (entity is null)
            return Result<TRead>.Fail("NotFound", "Elemento non trovato.");

        var validation = await ValidateUpdateAsync(entity, input, ct);
        if (!validation.IsSuccess)
            return Result<TRead>.Fail(validation.Error!.Code, validation.Error.Message);

        // The loaded entity is changed in place and then only saved, never added again.
        await ApplyUpdateAsync(entity, input, ct);

        await repo.SaveChangesAsync(ct);

        return Result<TRead>.Ok(ToReadModel(entity));
    }

    public async Task<Result> DeleteAsync(TId id, CancellationToken ct = default)
    {
        var entity = await repo.GetByIdAsync(id, ct);
        if (entity is null)
            return Result.Fail("NotFound", "Elemento non trovato.");

        var validation = await ValidateDeleteAsync(entity, ct);
        // Returned unchanged because both are the untyped Result.
        if (!validation.IsSuccess)
            return validation;

        // Remove is synchronous, and the deletion is persisted only by the following save.
        repo.Remove(entity);
        await repo.SaveChangesAsync(ct);

        return Result.Ok();
    }

    // -------- hook per regole e mapping --------

    protected virtual Task<Result> ValidateCreateAsync(TInput input, CancellationToken ct) => Task.FromResult(Result.Ok());

    protected virtual Task<Result> ValidateUpdateAsync(TEntity entity, TInput input, CancellationToken ct) => Task.FromResult(Result.Ok());

    protected virtual Task<Result> ValidateDeleteAsync(TEntity entity, CancellationToken ct) => Task.FromResult(Result.Ok());

    protected virtual Task<Result> BeforeSaveCreateAsync(TEntity entity, TInput input, CancellationToken ct) => Task.FromResult(Result.Ok());

    protected virtual Task AfterSaveCreateAsync(TEntity entity, TInput input, CancellationToken ct) => Task.CompletedTask;


    protected abstract Task<TEntity> CreateEntityAsync(TInput input, CancellationToken ct);

    protected abstract Task ApplyUpdateAsync(TEntity entity, TInput input, CancellationToken ct);

    protected abstract TRead ToReadModel(TEntity entity);

}
