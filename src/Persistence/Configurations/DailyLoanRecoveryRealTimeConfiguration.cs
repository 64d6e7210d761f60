/*
 * Maps DailyLoanRecoveryRealTimeView with the same column layout as the daily recovery mapping.
 * Each column name comes from nameof, so renaming a property here changes the column EF queries,
 * and the view must be changed to match.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;

namespace PgsqlRepositories.Persistence.Configurations;

public class DailyLoanRecoveryRealTimeConfiguration : ViewConfigurationBase<DailyLoanRecoveryRealTimeView> {
    public override void Configure(EntityTypeBuilder<DailyLoanRecoveryRealTimeView> builder) {
        base.Configure(builder);
        builder.Property(e => e.Day)
            .HasColumnName(nameof(DailyLoanRecoveryRealTimeView.Day));
        builder.Property(e => e.AccountOwnerNumber)
            .HasColumnName(nameof(DailyLoanRecoveryRealTimeView.AccountOwnerNumber));
        builder.Property(e => e.TotalRecoveredAmount)
            .HasColumnName(nameof(DailyLoanRecoveryRealTimeView.TotalRecoveredAmount));
    }
}
