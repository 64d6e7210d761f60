/*
 * Maps the second-ledger account entity the same way as the savings and settlement pocket
 * accounts, with one difference: the balance check helper is called with false instead of true.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;

namespace PgsqlRepositories.Persistence.Configurations;

public class SecondLedgerAccountConfiguration : EntityConfigurationBase<SecondLedgerAccount>
{
    public override void Configure(EntityTypeBuilder<SecondLedgerAccount> builder)
    {
        base.Configure(builder);

        // IsRequired makes the column NOT NULL, so saving an account with a null holder number
        // fails in the database.
        builder.Property(u => u.AccountHolderNumber)
            .HasColumnName("AccountHolderNumber")
            .IsRequired();

        builder.Property(u => u.AccountNumber)
            .HasColumnName("AccountNumber")
            .IsRequired()
            .HasMaxLength(20);

        builder.Property(u => u.AccountName)
            .HasColumnName("AccountName")
            .IsRequired()
            .HasMaxLength(20);

        // Stored as an exact decimal with two places, so 10.5 is kept as 10.50.
        builder.Property(u => u.Balance)
            .HasColumnName("Balance")
            .HasPrecision(18, 2)
            .IsRequired();

        builder.Property(u => u.Currency)
            .HasColumnName("Currency");

        builder.Property(u => u.Status)
            .HasColumnName("Status");

        builder.HasIndex(u => u.AccountNumber).IsUnique(false);

        EntityConfigurationHelper.AddBalanceCheckConstraints<SecondLedgerAccount>(builder, false);

    }

}
