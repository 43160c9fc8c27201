/*
 * Declares a parameterless pair of members to register and dispose an event.
 */
namespace PRIVETEC.Shared.Client.Middleware;

public interface IHttpInterceptorService
{
    void RegisterEvent();
    void DisposeEvent();
}
