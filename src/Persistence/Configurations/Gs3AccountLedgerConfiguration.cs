/*
 * Maps Gs3AccountLedger rows after the shared entity columns. The account id, account number and
 * transaction id are required, and each row stores the movement's amount together with the balance
 * it produced.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;

namespace PgsqlRepositories.Persistence.Configurations;

public class Gs3AccountLedgerConfiguration : EntityConfigurationBase<Gs3AccountLedger> {
    public override void Configure(EntityTypeBuilder<Gs3AccountLedger> builder) {
        base.Configure(builder);

        builder.Property(entry => entry.AccountId)
            .HasColumnName(nameof(Gs3AccountLedger.AccountId))
            .IsRequired();
        builder.Property(entry => entry.AccountNumber)
            .HasColumnName(nameof(Gs3AccountLedger.AccountNumber))
            .IsRequired();
        builder.Property(entry => entry.TransactionId)
            .HasColumnName(nameof(Gs3AccountLedger.TransactionId))
            .IsRequired();
        // Precision 18 and scale 2 match the account balance column. PostgreSQL rejects a value
        // with more than 16 integer digits with an overflow error rather than truncating it.
        builder.Property(entry => entry.Amount)
            .HasColumnName(nameof(Gs3AccountLedger.Amount))
            .HasPrecision(18, 2)
            .IsRequired();
        builder.Property(entry => entry.NewBalance)
            .HasColumnName(nameof(Gs3AccountLedger.NewBalance))
            .HasPrecision(18, 2)
            .IsRequired();
    }
}
