/*
 * Runs the candidate service over the in-memory store through two creates, a duplicate create, an
 * update and the same delete twice, printing each step's outcome through Print.
 */
using SelteTia.RecruitingProcess.Application.Candidates;
using SelteTia.RecruitingProcess.Application.Common;
using SelteTia.RecruitingProcess.Example;

var service = new CandidateCrudService(new InMemoryCandidateRepository());

var anna = await service.CreateAsync(new CandidateInput { FirstName = "  Anna ", LastName = " Rossi  ", Email = "  Anna.Rossi@Example.COM " });
Print("create Anna", anna);
var marco = await service.CreateAsync(new CandidateInput { FirstName = "Marco", LastName = "Bianchi", Email = "marco.bianchi@example.com" });
Print("create Marco", marco);
Print("create duplicate", await service.CreateAsync(new CandidateInput { FirstName = "Anna", LastName = "Verdi", Email = "ANNA.ROSSI@example.com" }));

// Uses the id from Anna's create result; Value! assumes that create succeeded.
Print("update Anna", await service.UpdateAsync(anna.Value!.Id, new CandidateInput { FirstName = " Anna Maria ", LastName = "Rossi", Email = " AnnaMaria.Rossi@Example.com" }));

var id = marco.Value!.Id;
Print("delete Marco", await service.DeleteAsync(id));
// Deletes the same id a second time; the tests expect NotFound once the candidate is gone.
Print("delete Marco again", await service.DeleteAsync(id));

static void Print(string step, Result result)
{
    // Error is matched first, so any failure prints its code and message; only a successful
    // Result<CandidateReadModel> prints its value, and anything else prints ok.
    var outcome = result switch
    {
        { Error: { } e } => $"{e.Code}: {e.Message}",
        Result<CandidateReadModel> { Value: { } v } => v.ToString(),
        _ => "ok",
    };
    Console.WriteLine($"{step} -> {outcome}");
}
