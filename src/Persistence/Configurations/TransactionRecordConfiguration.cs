/*
 * Maps TransactionRecord columns, precisions, defaults and one lookup index on top of the shared
 * base configuration. Column names are set to the property names, e.g. "AccountId", and become
 * snake_case only if UseSnakeCaseNamingConvention runs after this configuration is applied.
 */
namespace PgsqlRepositories.Persistence.Configurations;

using PgsqlRepositories.DomainModels.Entities;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

public class TransactionRecordConfiguration : EntityConfigurationBase<TransactionRecord>
{
    public override void Configure(EntityTypeBuilder<TransactionRecord> builder)
    {
        base.Configure(builder);

        builder.Property(u => u.AccountId).HasColumnName(nameof(TransactionRecord.AccountId)).IsRequired();
        builder.Property(u => u.AccountNumber).HasColumnName(nameof(TransactionRecord.AccountNumber)).IsRequired();

        builder.Property(u => u.TransactionGroupId).HasColumnName(nameof(TransactionRecord.TransactionGroupId));

        // Precision 18 with scale 2 allows 16 digits before the point and 2 after; PostgreSQL
        // numeric rounds extra decimals, so 10.005 is stored as 10.01.
        builder.Property(u => u.Amount).HasColumnName(nameof(TransactionRecord.Amount)).HasPrecision(18, 2).IsRequired();

        builder.Property(u => u.OldBalance).HasColumnName(nameof(TransactionRecord.OldBalance)).HasPrecision(18, 2).IsRequired();
        builder.Property(u => u.NewBalance).HasColumnName(nameof(TransactionRecord.NewBalance)).HasPrecision(18, 2).IsRequired();

        builder.Property(u => u.Currency).HasColumnName(nameof(TransactionRecord.Currency));

        builder.Property(u => u.TransactionType).HasColumnName(nameof(TransactionRecord.TransactionType)).IsRequired();

        builder.Property(u => u.Status).HasColumnName(nameof(TransactionRecord.Status)).IsRequired();

        builder.Property(u => u.AccountType).HasColumnName(nameof(TransactionRecord.AccountType)).IsRequired();

        // EF Core leaves out a property still at its CLR default, the enum's zero value, on
        // insert, so the database default is stored instead.
        builder.Property(u => u.BalancePolicy).HasColumnName(nameof(TransactionRecord.BalancePolicy))
            .HasDefaultValue(DomainModels.Enums.TransactionBalancePolicy.RequireSufficientBalance)
            .IsRequired();

        builder.Property(u => u.FailureCode).HasColumnName(nameof(TransactionRecord.FailureCode))
            .HasDefaultValue(DomainModels.Enums.TransactionFailureCode.None)
            .IsRequired();

        builder.Property(u => u.Timestamp).HasColumnName(nameof(TransactionRecord.Timestamp)).IsRequired();

        builder.Property(u => u.InitiatedBy).HasColumnName(nameof(TransactionRecord.InitiatedBy)).IsRequired();

        builder.Property(u => u.Reference).HasColumnName(nameof(TransactionRecord.Reference));

        // The composite index serves lookups that filter by AccountId first, then by the later
        // columns in order; IsUnique(false) allows repeated combinations.
        builder.HasIndex(u =>
            new
            {
                u.AccountId,
                u.AccountNumber,
                u.TransactionGroupId,
                u.CreateDate
            }
        )
        .IsUnique(false);
    }
}
