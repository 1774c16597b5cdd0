// The caller's store, kept in memory for this example: a stand-in for the real repository that
// the library's caller hands in. Adds and removes wait for SaveChangesAsync, as in a unit of work.
using SelteTia.RecruitingProcess.Domain.Candidates;

namespace SelteTia.RecruitingProcess.Example;

public sealed class InMemoryCandidateRepository : ICandidateRepository
{
    private readonly Dictionary<Guid, Candidate> saved = new();
    private readonly List<Candidate> added = new();
    private readonly List<Candidate> removed = new();

    public int Count => saved.Count;

    public Task<Candidate?> GetByIdAsync(Guid id, CancellationToken ct)
        => Task.FromResult(saved.GetValueOrDefault(id));

    public Task<Candidate?> GetByEmailAsync(string email, CancellationToken ct)
        => Task.FromResult(saved.Values.FirstOrDefault(c => c.Email == email));

    public Task AddAsync(Candidate entity, CancellationToken ct)
    {
        added.Add(entity);
        return Task.CompletedTask;
    }

    public void Remove(Candidate entity) => removed.Add(entity);

    public Task SaveChangesAsync(CancellationToken ct)
    {
        added.ForEach(c => saved[c.Id] = c);
        removed.ForEach(c => saved.Remove(c.Id));
        added.Clear();
        removed.Clear();
        return Task.CompletedTask;
    }
}
