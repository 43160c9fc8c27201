/*
 * A read-only success flag that result types expose to callers.
 */
namespace PRIVETEC.Shared.Models;

public interface IResult {
    bool Succeeded { get; }
}
