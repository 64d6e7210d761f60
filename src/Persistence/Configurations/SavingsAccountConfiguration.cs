/*
 * Maps the savings account entity much like the other account tables, with required, length-capped
 * text, an exact decimal balance and a non-unique account number index. It then hands the builder
 * to a shared helper that adds balance check constraints, passing true.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;

namespace PgsqlRepositories.Persistence.Configurations;

public class SavingsAccountConfiguration : EntityConfigurationBase<SavingsAccount>
{
    public override void Configure(EntityTypeBuilder<SavingsAccount> builder)
    {
        base.Configure(builder);

        builder.Property(u => u.AccountHolderNumber)
            .HasColumnName("AccountHolderNumber")
            .IsRequired();

        // The column is declared with a 20-character limit, so longer values are rejected when
        // saved.
        builder.Property(u => u.AccountNumber)
            .HasColumnName("AccountNumber")
            .IsRequired()
            .HasMaxLength(20);

        builder.Property(u => u.AccountName)
            .HasColumnName("AccountName")
            .IsRequired()
            .HasMaxLength(20);

        builder.Property(u => u.Balance)
            .HasColumnName("Balance")
            .HasPrecision(18, 2)
            .IsRequired();

        builder.Property(u => u.Currency)
            .HasColumnName("Currency");

        builder.Property(u => u.Status)
            .HasColumnName("Status");

        builder.HasIndex(u => u.AccountNumber).IsUnique(false);


        // The true flag is the only difference from the second-ledger account mapping, which
        // passes false.
        EntityConfigurationHelper.AddBalanceCheckConstraints<SavingsAccount>(builder, true);

    }

}
