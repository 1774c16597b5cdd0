/*
 * Candidate CRUD built on the generic base. It supplies the duplicate-email check on create,
 * builds and updates entities from trimmed names and a normalized email, and maps entities to the
 * read record.
 */
using SelteTia.RecruitingProcess.Application.Common;
using SelteTia.RecruitingProcess.Domain.Candidates;

namespace SelteTia.RecruitingProcess.Application.Candidates;

public sealed class CandidateCrudService : CrudServiceBase<Candidate, Guid, CandidateInput, CandidateReadModel>
{
    /// <summary>
    /// Kept here because the base holds its repository privately, and only this interface offers
    /// lookup by email.
    /// </summary>
    private readonly ICandidateRepository _candidateRepo;

    public CandidateCrudService(ICandidateRepository candidateRepo)
        : base(candidateRepo)
    {
        _candidateRepo = candidateRepo;
    }

    protected override async Task<Result> ValidateCreateAsync(CandidateInput input, CancellationToken ct)
    {
        var email = NormalizeEmail(input.Email);

        var existing = await _candidateRepo.GetByEmailAsync(email, ct);
        if (existing is not null)
            return Result.Fail("DuplicateEmail", "Esiste già un candidato con la stessa email.");

        return Result.Ok();
    }

    protected override Task<Candidate> CreateEntityAsync(CandidateInput input, CancellationToken ct)
        => Task.FromResult(new Candidate(input.FirstName.Trim(), input.LastName.Trim(), NormalizeEmail(input.Email)));

    /// <summary>
    /// No duplicate-email check runs here, as ValidateUpdateAsync is not overridden.
    /// </summary>
    protected override Task ApplyUpdateAsync(Candidate entity, CandidateInput input, CancellationToken ct)
    {
        entity.Update(input.FirstName.Trim(), input.LastName.Trim(), NormalizeEmail(input.Email));
        return Task.CompletedTask;
    }

    protected override CandidateReadModel ToReadModel(Candidate entity)
        => new CandidateReadModel(entity.Id, entity.FirstName, entity.LastName, entity.Email);

    private static string NormalizeEmail(string email)
        => email.Trim().ToLowerInvariant();
}
