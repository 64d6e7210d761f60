/*
 * Maps IndividualLoanInterestAccountLedger with the shared entity columns plus a required account
 * id, account number and transaction id, and a decimal amount and new balance. It matches the
 * other ledger mappings column for column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;

namespace PgsqlRepositories.Persistence.Configurations;

public class IndividualLoanInterestAccountLedgerConfiguration : EntityConfigurationBase<IndividualLoanInterestAccountLedger> {
    public override void Configure(EntityTypeBuilder<IndividualLoanInterestAccountLedger> builder) {
        base.Configure(builder);

        builder.Property(entry => entry.AccountId)
            .HasColumnName(nameof(IndividualLoanInterestAccountLedger.AccountId))
            .IsRequired();
        builder.Property(entry => entry.AccountNumber)
            .HasColumnName(nameof(IndividualLoanInterestAccountLedger.AccountNumber))
            .IsRequired();
        builder.Property(entry => entry.TransactionId)
            .HasColumnName(nameof(IndividualLoanInterestAccountLedger.TransactionId))
            .IsRequired();
        // numeric(18,2) keeps two decimals, so an amount of 0.125 is stored as 0.13. An interest
        // figure computed in code can therefore differ from the stored amount by rounding.
        builder.Property(entry => entry.Amount)
            .HasColumnName(nameof(IndividualLoanInterestAccountLedger.Amount))
            .HasPrecision(18, 2)
            .IsRequired();
        builder.Property(entry => entry.NewBalance)
            .HasColumnName(nameof(IndividualLoanInterestAccountLedger.NewBalance))
            .HasPrecision(18, 2)
            .IsRequired();
    }
}
