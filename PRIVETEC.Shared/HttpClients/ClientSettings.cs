namespace PRIVETEC.Shared.HttpClients;

/// <summary>
/// Names of the HttpClient registrations that the typed clients ask for, as a keyed service or
/// from IHttpClientFactory.
/// </summary>
public static class ClientSettings
{
    public const string ApiClient = "apiClient";
}
