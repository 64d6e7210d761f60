/*
 * Maps the loan account ledger entity in the same shape as the other ledger configurations. After
 * base setup it marks the account id, account number and transaction id as required and stores the
 * amount and new balance as numeric(18,2).
 */
using PgsqlRepositories.DomainModels.Entities;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PgsqlRepositories.Persistence.Configurations
{
    /// <summary>
    /// Entity configuration for LoanAccountLedger entity
    /// </summary>
    public class LoanAccountLedgerConfiguration : EntityConfigurationBase<LoanAccountLedger>
    {
        public override void Configure(EntityTypeBuilder<LoanAccountLedger> builder)
        {
            base.Configure(builder);

            builder.Property(u => u.AccountId).HasColumnName("AccountId").IsRequired();
            builder.Property(u => u.AccountNumber).HasColumnName("AccountNumber").IsRequired();
            builder.Property(u => u.TransactionId).HasColumnName("TransactionId").IsRequired();
            builder.Property(u => u.Amount).HasColumnName("Amount").HasPrecision(18, 2).IsRequired();
            // Amount and NewBalance share one precision, so a stored NewBalance can be compared
            // exactly with a prior balance plus Amount.
            builder.Property(u => u.NewBalance).HasColumnName("NewBalance").HasPrecision(18, 2).IsRequired();
        }
    }
}
