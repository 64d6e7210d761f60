/*
 * Maps each savings ledger entry with its account id, account number, transaction id, amount and
 * balance after the entry, each stored as a NOT NULL column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;

namespace PgsqlRepositories.Persistence.Configurations;

public class SavingsAccountLedgerConfiguration : EntityConfigurationBase<SavingsAccountLedger>
{
    public override void Configure(EntityTypeBuilder<SavingsAccountLedger> builder)
    {
        base.Configure(builder);

        builder.Property(u => u.AccountId)
            .HasColumnName("AccountId")
            .IsRequired();

        builder.Property(u => u.AccountNumber)
            .HasColumnName("AccountNumber")
            .IsRequired();

        // Required, so every entry must carry a transaction id; this mapping declares no index or
        // relationship for it.
        builder.Property(u => u.TransactionId)
            .HasColumnName("TransactionId")
            .IsRequired();

        builder.Property(u => u.Amount)
            .HasColumnName("Amount")
            .HasPrecision(18, 2)
            .IsRequired();

        // Uses the same 18,2 exact decimal as Amount, so both keep two places alike.
        builder.Property(u => u.NewBalance)
            .HasColumnName("NewBalance")
            .HasPrecision(18, 2)
            .IsRequired();



    }

}
