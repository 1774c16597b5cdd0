using SelteTia.RecruitingProcess.Domain.Common;

namespace SelteTia.RecruitingProcess.Domain.Candidates;

public interface ICandidateRepository : IRepository<Candidate, Guid>
{
    /// <summary>
    /// Returns the candidate whose stored email equals `email`, or null.
    /// </summary>
    Task<Candidate?> GetByEmailAsync(string email, CancellationToken ct);
}
