/*
 * Maps the loan loss reserve account entity with the common account columns, 20-character limits
 * on the account number and name, and a two-decimal balance. A non-unique index on the account
 * number supports lookups. The balance check constraints are requested as non-negative.
 */
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PgsqlRepositories.Persistence.Configurations
{
    /// <summary>
    /// Entity configuration for LoanLossReserveAccount entity
    /// </summary>
    public class LoanLossReserveAccountConfiguration : EntityConfigurationBase<LoanLossReserveAccount>
    {
        public override void Configure(EntityTypeBuilder<LoanLossReserveAccount> builder)
        {
            base.Configure(builder);

            builder.Property(u => u.AccountHolderNumber).HasColumnName("AccountHolderNumber").IsRequired();
            builder.Property(u => u.AccountNumber).HasColumnName("AccountNumber").IsRequired()
                .HasMaxLength(20);
            builder.Property(u => u.AccountName).HasColumnName("AccountName").IsRequired()
                .HasMaxLength(20);
            builder.Property(u => u.Balance).HasColumnName("Balance").HasPrecision(18, 2).IsRequired();
            builder.Property(u => u.Currency).HasColumnName("Currency");
            builder.Property(u => u.Status).HasColumnName("Status");

            // The index is explicitly non-unique, so the database does not stop repeated account
            // numbers.
            builder.HasIndex(u => u.AccountNumber)
                    .IsUnique(false);


            // isNonNegative: true matches the investment and pocket accounts, but the loan and
            // late-fee accounts use the default.
            builder.AddBalanceCheckConstraints(isNonNegative: true);
        }
    }
}
