/*
 * Maps Gs2AccountLedger entries on top of the shared entity columns. Each entry must name its
 * account by id and number and name its transaction, and it stores the amount together with the
 * balance that resulted.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;

namespace PgsqlRepositories.Persistence.Configurations;

public class Gs2AccountLedgerConfiguration : EntityConfigurationBase<Gs2AccountLedger> {
    public override void Configure(EntityTypeBuilder<Gs2AccountLedger> builder) {
        base.Configure(builder);

        builder.Property(entry => entry.AccountId)
            .HasColumnName(nameof(Gs2AccountLedger.AccountId))
            .IsRequired();
        builder.Property(entry => entry.AccountNumber)
            .HasColumnName(nameof(Gs2AccountLedger.AccountNumber))
            .IsRequired();
        builder.Property(entry => entry.TransactionId)
            .HasColumnName(nameof(Gs2AccountLedger.TransactionId))
            .IsRequired();
        // Amount and NewBalance use numeric(18,2), the same as the account Balance, so a balance
        // copied into NewBalance keeps its scale. PostgreSQL rounds extra decimals, so 10.005 is
        // stored as 10.01.
        builder.Property(entry => entry.Amount)
            .HasColumnName(nameof(Gs2AccountLedger.Amount))
            .HasPrecision(18, 2)
            .IsRequired();
        builder.Property(entry => entry.NewBalance)
            .HasColumnName(nameof(Gs2AccountLedger.NewBalance))
            .HasPrecision(18, 2)
            .IsRequired();
    }
}
