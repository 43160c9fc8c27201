/*
 * Filters routes whose Title contains the search text, ignoring case under the invariant culture.
 */
using PRIVETEC.Shared.Client.Navigation;

namespace PRIVETEC.Shared.Client.Search
{
    public static class UrlSearch
    {
        public static async Task<IEnumerable<UrlRoute>> Search(IEnumerable<UrlRoute> searchableRoutes, string searchString)
        {
            // An empty or whitespace search returns no routes instead of every route.
            if (string.IsNullOrWhiteSpace(searchString)) return new List<UrlRoute>();

            // The result is lazy, so the filter runs when the caller enumerates it.
            return searchableRoutes.Where(route => route.Title.Contains(searchString, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
