/*
 * Maps the investment account ledger entity after the shared base setup. The account id, account
 * number and transaction id are required, and the amount and new balance are both required
 * numeric(18,2) values.
 */
using PgsqlRepositories.DomainModels.Entities;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PgsqlRepositories.Persistence.Configurations
{
    /// <summary>
    /// Entity configuration for InvestmentAccountLedger entity
    /// </summary>
    public class InvestmentAccountLedgerConfiguration : EntityConfigurationBase<InvestmentAccountLedger>
    {
        public override void Configure(EntityTypeBuilder<InvestmentAccountLedger> builder)
        {
            base.Configure(builder);

            builder.Property(u => u.AccountId).HasColumnName("AccountId").IsRequired();
            // No maximum length is set here, unlike the 20-character AccountNumber on the account
            // tables, so this column is not held to that limit.
            builder.Property(u => u.AccountNumber).HasColumnName("AccountNumber").IsRequired();
            builder.Property(u => u.TransactionId).HasColumnName("TransactionId").IsRequired();
            builder.Property(u => u.Amount).HasColumnName("Amount").HasPrecision(18, 2).IsRequired();
            builder.Property(u => u.NewBalance).HasColumnName("NewBalance").HasPrecision(18, 2).IsRequired();

        }
    }
}
