/*
 * Derives unquoted snake-case table and column names from an entity type and from a
 * property-access lambda.
 */
using PgsqlRepositories.DomainModels.Dtos.Requests;
using PgsqlRepositories.Extensions;
using System.Linq.Expressions;

namespace PgsqlRepositories.Shared;

public static class EntityHelper<T>
    where T : class
{
    // Callers hand these names to EF Core or quote them in their own SQL, so they stay unquoted.
    private static readonly SnakeCaseNamingOptions Unquoted = new() { QuoteReservedWords = false };

    public static string TableName()
    {
        return typeof(T).Name.ToSnakeCase(true, Unquoted);
    }

    public static string ColumnName<TProperty>(Expression<Func<T, TProperty>> propertyExpression)
    {
        ArgumentNullException.ThrowIfNull(propertyExpression);

        MemberExpression? memberExpression = propertyExpression.Body as MemberExpression;
        // A lambda whose result type differs from the property's, such as x => (object)x.Balance,
        // wraps the access in a Convert node, so its operand is unwrapped. Only the last member's
        // name is used, so x => x.A.B yields the name of B.
        if (memberExpression is null && propertyExpression.Body is UnaryExpression unaryExpression)
            memberExpression = unaryExpression.Operand as MemberExpression;

        if (memberExpression is null)
            throw new ArgumentException("Expression must be a simple property access, e.g. x => x.Property", nameof(propertyExpression));

        return memberExpression.Member.Name.ToSnakeCase(false, Unquoted);
    }
}
