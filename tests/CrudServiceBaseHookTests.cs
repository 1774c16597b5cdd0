/*
 * Drives CrudServiceBase through a subclass whose hooks return whatever Result a test assigns,
 * then checks the base class's hook order: a failed before-save hook stops create with nothing
 * stored, the after-save hook sees the entity already saved, and failed update or delete
 * validation returns that failure and leaves the stored candidate unchanged.
 */
using SelteTia.RecruitingProcess.Application.Candidates;
using SelteTia.RecruitingProcess.Application.Common;
using SelteTia.RecruitingProcess.Domain.Candidates;
using SelteTia.RecruitingProcess.Example;
using Xunit;

namespace SelteTia.RecruitingProcess.Tests;

public class CrudServiceBaseHookTests
{
    /// <summary>
    /// Maps Candidate fields straight from the input without trimming, and records what the
    /// after-save hook observed.
    /// </summary>
    private sealed class HookedService : CrudServiceBase<Candidate, Guid, CandidateInput, CandidateReadModel>
    {
        private readonly InMemoryCandidateRepository repo;
        /// <summary>
        /// Each defaults to Ok, so only the hook a test sets to a failure can stop the operation.
        /// </summary>
        public Result BeforeSave = Result.Ok(), ValidateUpdate = Result.Ok(), ValidateDelete = Result.Ok();
        /// <summary>
        /// Stays null until AfterSaveCreateAsync runs; after that it is true if the repository
        /// already returned the entity.
        /// </summary>
        public bool? StoredWhenAfterSaveRan;

        public HookedService(InMemoryCandidateRepository repo) : base(repo) => this.repo = repo;

        protected override Task<Result> BeforeSaveCreateAsync(Candidate entity, CandidateInput input, CancellationToken ct) => Task.FromResult(BeforeSave);
        protected override Task<Result> ValidateUpdateAsync(Candidate entity, CandidateInput input, CancellationToken ct) => Task.FromResult(ValidateUpdate);
        protected override Task<Result> ValidateDeleteAsync(Candidate entity, CancellationToken ct) => Task.FromResult(ValidateDelete);

        /// <summary>
        /// The in-memory store only returns entities after SaveChangesAsync, so true here means the
        /// base class saved before calling this hook.
        /// </summary>
        protected override async Task AfterSaveCreateAsync(Candidate entity, CandidateInput input, CancellationToken ct)
            => StoredWhenAfterSaveRan = await repo.GetByIdAsync(entity.Id, ct) is not null;

        protected override Task<Candidate> CreateEntityAsync(CandidateInput input, CancellationToken ct)
            => Task.FromResult(new Candidate(input.FirstName, input.LastName, input.Email));

        protected override Task ApplyUpdateAsync(Candidate entity, CandidateInput input, CancellationToken ct)
        {
            entity.Update(input.FirstName, input.LastName, input.Email);
            return Task.CompletedTask;
        }

        protected override CandidateReadModel ToReadModel(Candidate entity)
            => new(entity.Id, entity.FirstName, entity.LastName, entity.Email);
    }

    private static readonly CandidateInput Input = new() { FirstName = "Anna", LastName = "Rossi", Email = "anna@example.com" };

    private readonly InMemoryCandidateRepository repo = new();
    private readonly HookedService service;

    public CrudServiceBaseHookTests() => service = new HookedService(repo);

    [Fact]
    public async Task Create_hooks_veto_before_save_and_run_after_save()
    {
        service.BeforeSave = Result.Fail("Blocked", "no");
        var vetoed = await service.CreateAsync(Input);

        Assert.Equal(("Blocked", "no"), (vetoed.Error!.Code, vetoed.Error.Message));
        Assert.Equal(0, repo.Count);
        // Still null, so a vetoed create never reaches the after-save hook.
        Assert.Null(service.StoredWhenAfterSaveRan);

        service.BeforeSave = Result.Ok();
        await service.CreateAsync(Input);

        Assert.True(service.StoredWhenAfterSaveRan);
    }

    [Fact]
    public async Task Failing_update_and_delete_validation_leaves_entity_as_it_was()
    {
        // Created while both validations are still Ok; the failures are set only afterwards.
        var id = (await service.CreateAsync(Input)).Value!.Id;
        service.ValidateUpdate = Result.Fail("Locked", "non modificabile");
        service.ValidateDelete = Result.Fail("InUse", "in uso");

        var update = await service.UpdateAsync(id, new CandidateInput { FirstName = "Altro", LastName = "Nome", Email = "x@example.com" });
        var delete = await service.DeleteAsync(id);

        Assert.Equal(("Locked", "non modificabile"), (update.Error!.Code, update.Error.Message));
        // Same rather than Equal: the delete returns the hook's own Result instance.
        Assert.Same(service.ValidateDelete, delete);
        var stored = await repo.GetByIdAsync(id, default);
        // The stored object keeps its original values, so the rejected update was not applied to
        // it and the rejected delete left it in place.
        Assert.Equal(("Anna", "Rossi", "anna@example.com"), (stored!.FirstName, stored.LastName, stored.Email));
    }
}
