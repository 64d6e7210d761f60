/*
 * Maps the investment account entity to its table with EF Core's fluent builder. The shared base
 * configuration runs first. Then come required columns with length and decimal limits, a
 * non-unique index on the account number, and balance check constraints that are asked to be
 * non-negative.
 */
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PgsqlRepositories.Persistence.Configurations
{
    /// <summary>
    /// Entity configuration for InvestmentAccount entity
    /// </summary>
    public class InvestmentAccountConfiguration : EntityConfigurationBase<InvestmentAccount>
    {
        public override void Configure(EntityTypeBuilder<InvestmentAccount> builder)
        {
            // Runs the shared EntityConfigurationBase setup before the entity-specific mappings. A
            // later fluent call on the same property overrides what the base set.
            base.Configure(builder);

            builder.Property(u => u.AccountHolderNumber).HasColumnName("AccountHolderNumber").IsRequired();
            builder.Property(u => u.AccountNumber).HasColumnName("AccountNumber").IsRequired()
                .HasMaxLength(20);
            builder.Property(u => u.AccountName).HasColumnName("AccountName").IsRequired()
                .HasMaxLength(20);
            // numeric(18,2) allows 16 digits before the point and 2 after, so a balance of
            // 1234.567 cannot keep its third decimal.
            builder.Property(u => u.Balance).HasColumnName("Balance").HasPrecision(18, 2).IsRequired();
            builder.Property(u => u.Currency).HasColumnName("Currency");
            builder.Property(u => u.Status).HasColumnName("Status");

            // IsUnique(false) gives an ordinary index. Lookups by account number are indexed, but
            // the database lets two rows share a number.
            builder.HasIndex(u => u.AccountNumber)
                    .IsUnique(false);


            builder.AddBalanceCheckConstraints(isNonNegative: true);
        }
    }
}
