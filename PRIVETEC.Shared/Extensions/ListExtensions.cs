/*
 * Provides list helpers for removal, median, swapping, and insert-or-replace by predicate. The
 * List-taking methods change the list in place and return it for chaining, and they treat a null
 * list as nothing to do, except Upsert, which returns a new list.
 */
namespace PRIVETEC.Shared.Extensions;
public static class ListExtensions
{
    public static List<TCollection> Delete<TCollection>(this List<TCollection> collection, Predicate<TCollection> predicate)
    {
        collection?.RemoveAll(predicate);
        return collection;
    }

    /// <summary>
    /// Picks middle elements by position in the order given. With 5 elements it returns the
    /// selector's value at index 2, with 4 it averages indices 1 and 2, and an empty source returns
    /// 0.
    /// </summary>
    public static double MedianBy<TCollection>(this IEnumerable<TCollection> source, Func<TCollection, double> predicate)
    {
        var elements = source as TCollection[] ?? source.ToArray();
        int count = elements.Length;
        if (count == 0)
            return 0;

        if (count == 1)
        {
            return predicate(elements.FirstOrDefault());
        }

        // Determine if even or odd
        var isEven = count % 2 == 0;

        // If the amount is even, return the mean of the center 2 numbers.  If the amount is odd, just return the center number 
        return elements.Length == 2
            ? elements.Average(predicate)
            : !isEven
                ? predicate(elements[(count + 1) / 2 - 1])
                : (predicate(elements[(count + 1) / 2 - 1]) + predicate(elements[(count) / 2])) / (double)2;

    }

    public static void Swap<T>(this List<T>? collection, int i, int j)
    {
        if (collection is null)
            return;

        // Indices at or beyond Count are ignored. Negative indices are not checked here and reach
        // the list indexer, which throws.
        if (collection.Count <= i || collection.Count <= j)
            return;

        (collection[i], collection[j]) = (collection[j], collection[i]);
    }

    public static void Swap<T>(this List<T>? collection, T item1, T item2)
    {
        if (collection is null)
            return;

        if (!collection.Contains(item1) || !collection.Contains(item2))
            return;

        // IndexOf uses Equals and finds the first occurrence, so when there are duplicates only
        // the first copies are swapped.
        var index1 = collection.IndexOf(item1);
        var index2 = collection.IndexOf(item2);
        (collection[index1], collection[index2]) = (collection[index2], collection[index1]);
    }

    public static List<T> Upsert<T>(this List<T>? collection, Func<T, bool> predicate, T item)
    {
        // A null or empty list is not changed. Instead a new one-item list is returned, so callers
        // must use the return value.
        if (collection is null || collection.Count == 0)
            return new List<T> { item };

        var index = collection.FindIndex(x => predicate(x));
        if (index >= 0)
        {
            collection[index] = item;
        }
        else
        {
            collection.Add(item);
        }
        
        return collection;
    }
    
    public static List<T> Replace<T>(this List<T>? collection, Func<T, bool> predicate, T item)
    {
        if (collection is null || collection?.Count == 0)
            return collection;

        // Only the first match is replaced, and with no match the list is left as is, unlike
        // Upsert, which appends.
        var index = collection.FindIndex(x => predicate(x));
        if (index >= 0)
        {
            collection[index] = item;
        }

        return collection;
    }

    public static List<TCollection> ReplaceProperty<TCollection>(this List<TCollection>? collection, Func<TCollection, bool> predicate, Action<TCollection> action)
    {
        if (collection is null || collection?.Count == 0)
            return collection;

        // The action changes the first matching element itself. A struct element is passed as a
        // copy, so the list stays unchanged.
        var searchItem = collection.FirstOrDefault(predicate);
        if (searchItem is not null)
        {
            action(searchItem);
        }

        return collection;
    }

}
