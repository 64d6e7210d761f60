/*
 * Maps the late-fee account ledger entity after the shared base setup. The account id, account
 * number and transaction id are required, and the amount and resulting balance are required
 * numeric(18,2) columns.
 */
using PgsqlRepositories.DomainModels.Entities;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PgsqlRepositories.Persistence.Configurations
{
    /// <summary>
    /// Entity configuration for LoanLateFeeAccountLedger entity
    /// </summary>
    public class LoanLateFeeAccountLedgerConfiguration : EntityConfigurationBase<LoanLateFeeAccountLedger>
    {
        public override void Configure(EntityTypeBuilder<LoanLateFeeAccountLedger> builder)
        {
            base.Configure(builder);

            builder.Property(u => u.AccountId).HasColumnName("AccountId").IsRequired();
            // No length limit is set, unlike the 20-character limit on the account tables'
            // AccountNumber.
            builder.Property(u => u.AccountNumber).HasColumnName("AccountNumber").IsRequired();
            builder.Property(u => u.TransactionId).HasColumnName("TransactionId").IsRequired();
            builder.Property(u => u.Amount).HasColumnName("Amount").HasPrecision(18, 2).IsRequired();
            builder.Property(u => u.NewBalance).HasColumnName("NewBalance").HasPrecision(18, 2).IsRequired();
        }
    }
}
