/*
 * Maps Gs2Account onto its table on top of the shared entity columns. It requires the holder
 * number, account number, name and balance, and indexes the account number. Balance check
 * constraints are added last, after every property has been mapped.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.DomainModels.Enums;
using PgsqlRepositories.Shared;

namespace PgsqlRepositories.Persistence.Configurations;

public class Gs2AccountConfiguration : EntityConfigurationBase<Gs2Account> {
    public override void Configure(EntityTypeBuilder<Gs2Account> builder) {
        base.Configure(builder);
        // This is a string literal, unlike the nameof calls below, so renaming the property leaves
        // this column name unchanged.
        builder.Property(u => u.AccountHolderNumber)
            .HasColumnName("AccountHolderNumber")
            .IsRequired();
        builder.Property(u => u.AccountNumber)
            .HasColumnName(nameof(Gs2Account.AccountNumber))
            .IsRequired().HasMaxLength(20);
        builder.Property(u => u.AccountName)
            .HasColumnName(nameof(Gs2Account.AccountName))
            .IsRequired().HasMaxLength(20);
        // numeric(18,2) gives two decimal places and allows up to 16 digits before the point.
        builder.Property(u => u.Balance)
            .HasColumnName(nameof(Gs2Account.Balance))
            .HasPrecision(18, 2)
            .IsRequired();
        builder.Property(u => u.Currency)
            .HasColumnName(nameof(Gs2Account.Currency));
        builder.Property(u => u.Status)
            .HasColumnName(nameof(Gs2Account.Status));
        // The index is non-unique, so two rows may share an account number; it only speeds up
        // lookups.
        builder.HasIndex(u => u.AccountNumber).IsUnique(false);
        EntityConfigurationHelper.AddBalanceCheckConstraints(builder);
    }
}
