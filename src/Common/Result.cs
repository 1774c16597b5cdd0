/*
 * Success-or-error outcome: a failure carries an ErrorInfo code and message, a success carries
 * none, and the generic form adds a value on success.
 */
namespace SelteTia.RecruitingProcess.Application.Common;

// errore neutro
public sealed record ErrorInfo(string Code, string Message);

public class Result
{
    public bool IsSuccess { get; }
    public ErrorInfo? Error { get; }

    protected Result(bool isSuccess, ErrorInfo? error)
    {
        IsSuccess = isSuccess;
        Error = error;
    }

    public static Result Ok() => new(true, null);
    public static Result Fail(string code, string message) => new(false, new ErrorInfo(code, message));
}

public sealed class Result<T> : Result
{
    public T? Value { get; }

    private Result(bool isSuccess, T? value, ErrorInfo? error) : base(isSuccess, error)
    {
        Value = value;
    }

    public static Result<T> Ok(T value) => new(true, value, null);
    /// <summary>
    /// new hides the base Fail, so calls on Result&lt;T&gt; yield the typed result, with Value left
    /// at its default.
    /// </summary>
    public static new Result<T> Fail(string code, string message) => new(false, default, new ErrorInfo(code, message));
}
