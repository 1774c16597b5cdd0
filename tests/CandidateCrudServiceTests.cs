/*
 * Checks CandidateCrudService against the in-memory store: create and update must store trimmed
 * names and a trimmed, lower-cased email, a repeated email must be refused, and update and delete
 * must report NotFound for ids the store lacks.
 */
using SelteTia.RecruitingProcess.Application.Candidates;
using SelteTia.RecruitingProcess.Example;
using Xunit;

namespace SelteTia.RecruitingProcess.Tests;

public class CandidateCrudServiceTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with an empty store.
    /// </summary>
    private readonly InMemoryCandidateRepository repo = new();
    private readonly CandidateCrudService service;

    public CandidateCrudServiceTests() => service = new CandidateCrudService(repo);

    [Fact]
    public async Task Create_stores_trimmed_forms_and_refuses_duplicate_email()
    {
        var created = await service.CreateAsync(new CandidateInput { FirstName = " Anna ", LastName = "  Rossi", Email = " Anna@Example.COM " });

        // Both the returned read model and the stored entity are checked, so the service must
        // normalize the values it saves, not only the ones it returns.
        Assert.Equal(("Anna", "Rossi", "anna@example.com"), (created.Value!.FirstName, created.Value.LastName, created.Value.Email));
        var stored = await repo.GetByIdAsync(created.Value.Id, default);
        Assert.Equal(("Anna", "Rossi", "anna@example.com"), (stored!.FirstName, stored.LastName, stored.Email));

        // Differs from the first email only in case and surrounding spaces, so it collides after
        // normalization.
        var duplicate = await service.CreateAsync(new CandidateInput { FirstName = "Altra", LastName = "Anna", Email = "ANNA@example.com  " });

        Assert.False(duplicate.IsSuccess);
        Assert.Equal("DuplicateEmail", duplicate.Error!.Code);
        // Count reads only saved entries, so 1 shows the refused create saved nothing.
        Assert.Equal(1, repo.Count);
    }

    [Fact]
    public async Task Update_stores_trimmed_forms_and_refuses_unknown_id()
    {
        var created = await service.CreateAsync(new CandidateInput { FirstName = "Anna", LastName = "Rossi", Email = "anna@example.com" });

        var updated = await service.UpdateAsync(created.Value!.Id, new CandidateInput { FirstName = " Anna Maria ", LastName = " Verdi ", Email = " AM.Verdi@Example.com" });

        Assert.Equal(("Anna Maria", "Verdi", "am.verdi@example.com"), (updated.Value!.FirstName, updated.Value.LastName, updated.Value.Email));
        var stored = await repo.GetByIdAsync(created.Value.Id, default);
        Assert.Equal(("Anna Maria", "Verdi", "am.verdi@example.com"), (stored!.FirstName, stored.LastName, stored.Email));

        // An empty input is enough, because the unknown id must be rejected as NotFound.
        var unknown = await service.UpdateAsync(Guid.NewGuid(), new CandidateInput());
        Assert.Equal("NotFound", unknown.Error!.Code);
    }

    [Fact]
    public async Task Delete_removes_candidate_and_refuses_unknown_id()
    {
        var created = await service.CreateAsync(new CandidateInput { FirstName = "Anna", LastName = "Rossi", Email = "anna@example.com" });

        Assert.True((await service.DeleteAsync(created.Value!.Id)).IsSuccess);
        Assert.Null(await repo.GetByIdAsync(created.Value.Id, default));

        // The first delete was saved, so the id is no longer found.
        var again = await service.DeleteAsync(created.Value.Id);
        Assert.Equal("NotFound", again.Error!.Code);
    }
}
