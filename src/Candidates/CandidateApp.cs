/*
 * Data shapes for candidates: an immutable read record, a mutable input filled for create and
 * update, and an immutable create command with the same three fields.
 */
namespace SelteTia.RecruitingProcess.Application.Candidates;

public sealed record CandidateReadModel(Guid Id, string FirstName, string LastName, string Email);

public sealed class CandidateInput
{
    /// <summary>
    /// Empty defaults keep unset fields non-null.
    /// </summary>
    public string FirstName { get; set; } = string.Empty;
    public string LastName { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
}

public sealed class CreateCandidateCommand
{
    public string FirstName { get; }
    public string LastName { get; }
    public string Email { get; }

    public CreateCandidateCommand(string firstName, string lastName, string email)
    {
        FirstName = firstName;
        LastName = lastName;
        Email = email;
    }
}
