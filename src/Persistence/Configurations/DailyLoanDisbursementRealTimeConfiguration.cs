/*
 * Maps DailyLoanDisbursementRealTimeView with the same three columns as the daily disbursement
 * mapping: Day, AccountOwnerNumber and TotalDisbursedAmount. Each column is named by nameof, so
 * renaming a property also renames the column EF expects.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;

namespace PgsqlRepositories.Persistence.Configurations;

public class DailyLoanDisbursementRealTimeConfiguration : ViewConfigurationBase<DailyLoanDisbursementRealTimeView> {
    public override void Configure(EntityTypeBuilder<DailyLoanDisbursementRealTimeView> builder) {
        base.Configure(builder);
        builder.Property(e => e.Day)
            .HasColumnName(nameof(DailyLoanDisbursementRealTimeView.Day));
        builder.Property(e => e.AccountOwnerNumber)
            .HasColumnName(nameof(DailyLoanDisbursementRealTimeView.AccountOwnerNumber));
        builder.Property(e => e.TotalDisbursedAmount)
            .HasColumnName(nameof(DailyLoanDisbursementRealTimeView.TotalDisbursedAmount));
    }
}
