/*
 * Maps the loan pocket account entity with the standard account columns and a non-unique account
 * number index. Its balance check constraints are requested as non-negative. The one-to-one link
 * to LoanAccount through LoanAccountId is configured in the loan account mapping.
 */
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PgsqlRepositories.Persistence.Configurations
{
    /// <summary>
    /// Entity configuration for LoanPocketAccount entity
    /// </summary>
    public class LoanPocketAccountConfiguration : EntityConfigurationBase<LoanPocketAccount>
    {
        public override void Configure(EntityTypeBuilder<LoanPocketAccount> builder)
        {
            base.Configure(builder);

            builder.Property(u => u.AccountHolderNumber).HasColumnName("AccountHolderNumber").IsRequired();
            builder.Property(u => u.AccountNumber).HasColumnName("AccountNumber").IsRequired()
                .HasMaxLength(20);
            builder.Property(u => u.AccountName).HasColumnName("AccountName").IsRequired()
                .HasMaxLength(20);
            // numeric(18,2) keeps two decimals, so a value of 10.005 cannot be held exactly.
            builder.Property(u => u.Balance).HasColumnName("Balance").HasPrecision(18, 2).IsRequired();
            builder.Property(u => u.Currency).HasColumnName("Currency");
            builder.Property(u => u.Status).HasColumnName("Status");

            builder.HasIndex(u => u.AccountNumber)
                    .IsUnique(false);


            // Passes isNonNegative: true, the same as the investment and loss reserve accounts.
            builder.AddBalanceCheckConstraints(isNonNegative: true);
        }
    }
}
