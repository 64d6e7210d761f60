/*
 * Maps the settlement account entity to table columns with the Entity Framework Core fluent API,
 * adding names, required flags, lengths and precision on top of the shared base mapping. Configure
 * applies the base step first, then the property mappings, then an index and balance constraints.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;

namespace PgsqlRepositories.Persistence.Configurations;

public class SettlementAccountConfiguration : EntityConfigurationBase<SettlementAccount>
{
    public override void Configure(EntityTypeBuilder<SettlementAccount> builder)
    {
        base.Configure(builder);
        builder.Property(u => u.AccountHolderNumber).HasColumnName("AccountHolderNumber").IsRequired(true);
        builder.Property(u => u.AccountNumber).HasColumnName("AccountNumber").IsRequired(true).HasMaxLength(20);
        builder.Property(u => u.AccountName).HasColumnName("AccountName").IsRequired(true).HasMaxLength(20);
        // Precision 18 with scale 2 holds up to 16 integer digits and two decimals, such as
        // 1234.56.
        builder.Property(u => u.Balance).HasColumnName("Balance").HasPrecision(18, 2).IsRequired(true);
        builder.Property(u => u.Currency).HasColumnName("Currency");
        builder.Property(u => u.Status).HasColumnName("Status");

        // Non-unique, so several rows may share an AccountNumber; the index only speeds lookups.
        builder.HasIndex(u => u.AccountNumber).IsUnique(false);
        builder.AddBalanceCheckConstraints(true);
    }
}
