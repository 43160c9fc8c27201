/*
 * Immutable route value with an optional alternate path and title; as a record it compares by
 * value.
 */
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Navigation
{
    public record UrlRoute(string Url, string Title, string? AltUrl = null, string? AltTitle = null);
}
