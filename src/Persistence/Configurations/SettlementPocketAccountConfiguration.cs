/*
 * Maps the settlement pocket account entity with the same columns, limits and non-unique account
 * number index as the other account tables. It then adds balance check constraints through the
 * shared helper with true, as the savings account does.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Shared;

namespace PgsqlRepositories.Persistence.Configurations;

public class SettlementPocketAccountConfiguration : EntityConfigurationBase<SettlementPocketAccount>
{
    public override void Configure(EntityTypeBuilder<SettlementPocketAccount> builder)
    {
        base.Configure(builder);

        builder.Property(u => u.AccountHolderNumber)
            .HasColumnName("AccountHolderNumber")
            .IsRequired();

        builder.Property(u => u.AccountNumber)
            .HasColumnName("AccountNumber")
            .IsRequired()
            .HasMaxLength(20);

        builder.Property(u => u.AccountName)
            .HasColumnName("AccountName")
            .IsRequired()
            .HasMaxLength(20);

        builder.Property(u => u.Balance)
            .HasColumnName("Balance")
            .HasPrecision(18, 2)
            .IsRequired();

        // Currency and Status have no IsRequired call, so their nullability follows the property
        // types by convention.
        builder.Property(u => u.Currency)
            .HasColumnName("Currency");

        builder.Property(u => u.Status)
            .HasColumnName("Status");

        // Duplicates are allowed; the index serves lookups by account number only.
        builder.HasIndex(u => u.AccountNumber).IsUnique(false);

        EntityConfigurationHelper.AddBalanceCheckConstraints<SettlementPocketAccount>(builder, true);
    }

}
