/*
 * Maps the DailyLoanDisbursementView read model onto its database view after the shared view setup
 * in the base class runs. It binds the day, the account-owner number and the disbursed total to
 * columns named exactly like the properties.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;

namespace PgsqlRepositories.Persistence.Configurations;

public class DailyLoanDisbursementConfiguration : ViewConfigurationBase<DailyLoanDisbursementView> {
    public override void Configure(EntityTypeBuilder<DailyLoanDisbursementView> builder) {
        base.Configure(builder);
        builder.Property(e => e.Day)
            .HasColumnName(nameof(DailyLoanDisbursementView.Day));
        builder.Property(e => e.AccountOwnerNumber)
            .HasColumnName(nameof(DailyLoanDisbursementView.AccountOwnerNumber));
        builder.Property(e => e.TotalDisbursedAmount)
            .HasColumnName(nameof(DailyLoanDisbursementView.TotalDisbursedAmount));
    }
}
