/*
 * Maps the loan late-fee account entity with the standard account columns and a non-unique account
 * number index. It adds balance check constraints with the method's default argument. Its link
 * back to LoanAccount is configured in the loan account mapping.
 */
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PgsqlRepositories.Persistence.Configurations
{
    /// <summary>
    /// Entity configuration for LoanLateFeeAccount entity
    /// </summary>
    public class LoanLateFeeAccountConfiguration : EntityConfigurationBase<LoanLateFeeAccount>
    {
        public override void Configure(EntityTypeBuilder<LoanLateFeeAccount> builder)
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

            // The account number index does not enforce uniqueness, so duplicate numbers are
            // accepted by the database.
            builder.HasIndex(u => u.AccountNumber)
                    .IsUnique(false);


            // Like LoanAccount, this call omits isNonNegative and takes the argument's default.
            builder.AddBalanceCheckConstraints();
        }
    }
}
