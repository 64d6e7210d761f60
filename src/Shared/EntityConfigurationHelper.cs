/*
 * Adds a check constraint to a transaction account table that keeps Balance at or above zero, or
 * at or below zero when isNonNegative is false.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;

namespace PgsqlRepositories.Shared;

public static class EntityConfigurationHelper
{
    public static void AddBalanceCheckConstraints<T>(this EntityTypeBuilder<T> builder, bool isNonNegative = true) where T : TransactionAccountBase
    {
        string tableName = EntityHelper<T>.TableName();
        string columnName = EntityHelper<T>.ColumnName(t => t.Balance);
        string constraintName = isNonNegative ? "IsNonNegative" : "IsNonPositive";
        // The column is quoted here because EntityHelper returns it unquoted, and it must match
        // the name EF maps for Balance.
        string sqlCondition = isNonNegative ? $"\"{columnName}\" >= 0" : $"\"{columnName}\" <= 0";

        builder.ToTable(t =>
            t.HasCheckConstraint($"CK_{tableName}_{columnName}_{constraintName}", sqlCondition)
        );
    }
}
