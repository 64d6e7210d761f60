/*
 * Maps each microinsurance ledger entry, which records an account, its number, a transaction, the
 * amount and the resulting balance, all as NOT NULL columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;

namespace PgsqlRepositories.Persistence.Configurations;

public class MicroinsuranceAccountLedgerConfiguration : EntityConfigurationBase<MicroinsuranceAccountLedger>
{
    public override void Configure(EntityTypeBuilder<MicroinsuranceAccountLedger> builder)
    {
        // Runs the shared base mapping first, so any setting below for the same property wins over
        // it.
        base.Configure(builder);

        builder.Property(u => u.AccountId)
            .HasColumnName("AccountId")
            .IsRequired();

        builder.Property(u => u.AccountNumber)
            .HasColumnName("AccountNumber")
            .IsRequired();

        builder.Property(u => u.TransactionId)
            .HasColumnName("TransactionId")
            .IsRequired();

        // Precision 18 and scale 2 allow up to 16 digits before the point and 2 after, so 1234.5
        // is kept as 1234.50.
        builder.Property(u => u.Amount)
            .HasColumnName("Amount")
            .HasPrecision(18, 2)
            .IsRequired();

        builder.Property(u => u.NewBalance)
            .HasColumnName("NewBalance")
            .HasPrecision(18, 2)
            .IsRequired();



    }

}
