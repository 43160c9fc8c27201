/*
 * Declares a single parameterless call, Get, which returns a LoggedInUser wrapped in an
 * HttpResult.
 */
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Users;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Users
{
    public interface ILoggedInUserService
    {
        Task<HttpResult<LoggedInUser>> Get();
    }
}
