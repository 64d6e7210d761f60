/*
 * Maps the loss reserve account ledger entity after the shared base setup. Three identifying
 * columns are required, and the amount and new balance are required numeric(18,2) values.
 */
using PgsqlRepositories.DomainModels.Entities;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PgsqlRepositories.Persistence.Configurations
{
    /// <summary>
    /// Entity configuration for LoanLossReserveAccountLedger entity
    /// </summary>
    public class LoanLossReserveAccountLedgerConfiguration : EntityConfigurationBase<LoanLossReserveAccountLedger>
    {
        public override void Configure(EntityTypeBuilder<LoanLossReserveAccountLedger> builder)
        {
            base.Configure(builder);

            // Only column names and the required flags are set for these identifiers. This mapping
            // declares no relationship to the account table.
            builder.Property(u => u.AccountId).HasColumnName("AccountId").IsRequired();
            builder.Property(u => u.AccountNumber).HasColumnName("AccountNumber").IsRequired();
            builder.Property(u => u.TransactionId).HasColumnName("TransactionId").IsRequired();
            builder.Property(u => u.Amount).HasColumnName("Amount").HasPrecision(18, 2).IsRequired();
            builder.Property(u => u.NewBalance).HasColumnName("NewBalance").HasPrecision(18, 2).IsRequired();
        }
    }
}
