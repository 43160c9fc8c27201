
/*
 * Result records whose Succeeded is true only when ErrorMessage is null, empty or whitespace; the
 * generic one also carries Data.
 */
namespace PRIVETEC.Shared.Result;

public record GenericResult(string ErrorMessage = null) : IResult
{
    public bool Succeeded => string.IsNullOrWhiteSpace(ErrorMessage);
}

public record GenericResult<TData>(TData Data = default, string ErrorMessage = null): IResult<TData>
{
    public bool Succeeded => string.IsNullOrWhiteSpace(ErrorMessage);
}
