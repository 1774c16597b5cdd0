/*
 * Holds a candidate's names and email under an id drawn once per instance; the constructor and
 * Update store the values exactly as given, without trimming or checks.
 */
namespace SelteTia.RecruitingProcess.Domain.Candidates;

public sealed class Candidate
{
    public Guid Id { get; } = Guid.NewGuid();
    public string FirstName { get; private set; }
    public string LastName { get; private set; }
    public string Email { get; private set; }

    public Candidate(string firstName, string lastName, string email)
    {
        FirstName = firstName;
        LastName = lastName;
        Email = email;
    }

    public void Update(string firstName, string lastName, string email)
    {
        FirstName = firstName;
        LastName = lastName;
        Email = email;
    }
}
