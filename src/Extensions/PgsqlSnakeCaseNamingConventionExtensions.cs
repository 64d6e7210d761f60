/*
 * Converts EF Core model names into lower snake_case, with table names pluralized by default.
 * UseSnakeCaseNamingConvention rewrites table, column, key, foreign-key, index and
 * check-constraint names from their current values through ToSnakeCase. Names set earlier with
 * HasColumnName are therefore converted too, but only entity types already in the model at the
 * time of the call are touched. ToSnakeCase keeps leading and trailing underscores, lowers listed
 * acronyms, splits on case changes and calls Pluralize for tables.
 */
namespace PgsqlRepositories.Extensions;

using PgsqlRepositories.DomainModels.Dtos.Requests;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using System.Text.RegularExpressions;

using static PgsqlRepositories.Constants.PgsqlMigrationConstants;

public static class PgsqlSnakeCaseNamingConventionExtensions
{
    public static void UseSnakeCaseNamingConvention(
        this ModelBuilder modelBuilder, SnakeCaseNamingOptions? options = default)
    {
        // The provider quotes every identifier itself, so model names never carry quotes.
        options = new SnakeCaseNamingOptions { PluralizeTableNames = options?.PluralizeTableNames ?? true, QuoteReservedWords = false };

        foreach (IMutableEntityType entity in modelBuilder.Model.GetEntityTypes())
        {
            // Only the table name passes isTable true, so columns and constraints are never
            // pluralized.
            entity.SetTableName(ToSnakeCase(entity.GetTableName()!, isTable: true, options: options));

            foreach (IMutableProperty property in entity.GetProperties())
            {
                property.SetColumnName(ToSnakeCase(property.GetColumnName()!, isTable: false, options: options));
            }

            foreach (IMutableKey key in entity.GetKeys())
            {
                key.SetName(ToSnakeCase(key.GetName()!, isTable: false, options: options));
            }

            foreach (IMutableForeignKey fk in entity.GetForeignKeys())
            {
                fk.SetConstraintName(ToSnakeCase(fk.GetConstraintName()!, isTable: false, options: options));
            }

            foreach (IMutableIndex index in entity.GetIndexes())
            {
                index.SetDatabaseName(ToSnakeCase(index.GetDatabaseName()!, isTable: false, options: options));
            }

            foreach (IMutableCheckConstraint check in entity.GetCheckConstraints())
            {
                check.Name = ToSnakeCase(check.Name!, isTable: false, options: options);
            }
        }
    }

    public static string ToSnakeCase(this string input, bool isTable = false, SnakeCaseNamingOptions? options = default)
    {
        if (string.IsNullOrWhiteSpace(input))
        {
            return input;
        }

        options ??= new SnakeCaseNamingOptions();

        // Outer underscores are cut off here and put back after conversion, e.g. "_Name" becomes
        // "_name".
        string prefix = Regex.Match(input, "^_+").Value;
        string suffix = Regex.Match(input, "_+$").Value;

        input = input[prefix.Length..^suffix.Length];

        foreach (string acronym in Acronyms)
        {
            // Each listed acronym that stands as a whole word is lowered before the case splits
            // run.
            input = Regex.Replace(input, $@"\b{acronym}\b", acronym.ToLower());
        }

        input = input.Replace("-", "_");
        // With no acronym match, "AccountHolderNumber" becomes "Account_Holder_Number"; the next
        // split handles runs of capitals, turning "XMLParser" into "XML_Parser".
        input = Regex.Replace(input, @"([a-z0-9])([A-Z])", "$1_$2");
        input = Regex.Replace(input, @"([A-Z]+)([A-Z][a-z])", "$1_$2");

        input = input.ToLowerInvariant();

        if (isTable && options.PluralizeTableNames)
        {
            input = Pluralize(input);
        }

        input = prefix + input + suffix;

        // Skipped when called from UseSnakeCaseNamingConvention, which always turns quoting off.
        if (options.QuoteReservedWords && PostgresReservedWords.Contains(input))
        {
            input = $"\"{input}\"";
        }

        return input;
    }

    /// <summary>
    /// "status" stays as it is, "category" becomes "categories", "day" becomes "days", "box"
    /// becomes "boxes", and anything else gains "s".
    /// </summary>
    private static string Pluralize(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return name;
        }

        if (name.EndsWith('s'))
        {
            return name;
        }

        if (name.EndsWith('y') && name.Length > 1 && !"aeiou".Contains(name[^2]))
        {
            return name[..^1] + "ies";
        }

        if (name.EndsWith('s') || name.EndsWith('x')
        || name.EndsWith('z')
        || name.EndsWith("ch")
        || name.EndsWith("sh"))
        {
            return name + "es";
        }

        return name + "s";
    }
}
