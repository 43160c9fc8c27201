/*
 * Squash materializes a sequence into a list and hands it to a converter. AddItem lazily appends
 * one item without changing the source.
 */
namespace PRIVETEC.Shared.Extensions;

public static class LinqExtensions
{
    public static TResult? Squash<TSource, TResult>(this IEnumerable<TSource> source, Func<List<TSource>, TResult> convertor)
    {
        return convertor(source.ToList());
    }

    public static IEnumerable<TSource> AddItem<TSource>(this IEnumerable<TSource> source, TSource item)
    {
        return source.Concat(new[] { item });
    }
}
