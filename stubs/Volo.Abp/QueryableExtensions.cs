// ABP stand-in: WhereIf extension.
using System.Linq.Expressions;

namespace System.Linq;

public static class AbpQueryableExtensions
{
    public static IQueryable<T> WhereIf<T>(this IQueryable<T> query, bool condition, Expression<Func<T, bool>> predicate) =>
        condition ? query.Where(predicate) : query;
}
