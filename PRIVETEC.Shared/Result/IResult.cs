/*
 * Outcome contract: success flag, init-only error message, and a generic variant that adds Data.
 */
namespace PRIVETEC.Shared.Result;

public interface IResult
{
    bool Succeeded { get; }
    string ErrorMessage { get; init; }
}

public interface IResult<TData> : IResult
{
    TData  Data { get; init; }
}
