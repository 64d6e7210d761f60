/*
 * Maps DailyLoanRecoveryView onto its database view after the base view setup. It binds Day,
 * AccountOwnerNumber and TotalRecoveredAmount to columns that carry the property names verbatim,
 * so the view's SQL must expose those exact column names.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;

namespace PgsqlRepositories.Persistence.Configurations;

public class DailyLoanRecoveryConfiguration : ViewConfigurationBase<DailyLoanRecoveryView> {
    public override void Configure(EntityTypeBuilder<DailyLoanRecoveryView> builder) {
        base.Configure(builder);
        builder.Property(e => e.Day)
            .HasColumnName(nameof(DailyLoanRecoveryView.Day));
        builder.Property(e => e.AccountOwnerNumber)
            .HasColumnName(nameof(DailyLoanRecoveryView.AccountOwnerNumber));
        builder.Property(e => e.TotalRecoveredAmount)
            .HasColumnName(nameof(DailyLoanRecoveryView.TotalRecoveredAmount));
    }
}
