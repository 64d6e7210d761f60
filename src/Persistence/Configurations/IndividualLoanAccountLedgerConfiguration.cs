/*
 * Maps IndividualLoanAccountLedger entries with the shared entity columns. It adds the required
 * account id, account number and transaction id, plus a decimal amount and the resulting balance.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;

namespace PgsqlRepositories.Persistence.Configurations;

public class IndividualLoanAccountLedgerConfiguration : EntityConfigurationBase<IndividualLoanAccountLedger> {
    public override void Configure(EntityTypeBuilder<IndividualLoanAccountLedger> builder) {
        base.Configure(builder);

        builder.Property(entry => entry.AccountId)
            .HasColumnName(nameof(IndividualLoanAccountLedger.AccountId))
            .IsRequired();
        builder.Property(entry => entry.AccountNumber)
            .HasColumnName(nameof(IndividualLoanAccountLedger.AccountNumber))
            .IsRequired();
        // The transaction id is required, so an entry cannot be saved without the transaction it
        // belongs to.
        builder.Property(entry => entry.TransactionId)
            .HasColumnName(nameof(IndividualLoanAccountLedger.TransactionId))
            .IsRequired();
        // Both money columns are numeric(18,2), the same as IndividualLoanAccount.Balance, so
        // NewBalance can hold any stored balance; for example, 1500.5 is stored as 1500.50.
        builder.Property(entry => entry.Amount)
            .HasColumnName(nameof(IndividualLoanAccountLedger.Amount))
            .HasPrecision(18, 2)
            .IsRequired();
        builder.Property(entry => entry.NewBalance)
            .HasColumnName(nameof(IndividualLoanAccountLedger.NewBalance))
            .HasPrecision(18, 2)
            .IsRequired();
    }
}
