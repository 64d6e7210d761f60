/*
 * Maps Gs3Account with the same layout as Gs2Account. The base adds the shared entity columns;
 * this class then maps a required holder number, a 20-character account number and name, a
 * numeric(18,2) balance, currency and status. Balance check constraints come last.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.DomainModels.Enums;
using PgsqlRepositories.Shared;

namespace PgsqlRepositories.Persistence.Configurations;

public class Gs3AccountConfiguration : EntityConfigurationBase<Gs3Account> {
    public override void Configure(EntityTypeBuilder<Gs3Account> builder) {
        base.Configure(builder);
        // This is a literal column name, so it does not follow a property rename the way the
        // nameof names do.
        builder.Property(u => u.AccountHolderNumber)
            .HasColumnName("AccountHolderNumber")
            .IsRequired();
        builder.Property(u => u.AccountNumber)
            .HasColumnName(nameof(Gs3Account.AccountNumber))
            .IsRequired().HasMaxLength(20);
        builder.Property(u => u.AccountName)
            .HasColumnName(nameof(Gs3Account.AccountName))
            .IsRequired().HasMaxLength(20);
        builder.Property(u => u.Balance)
            .HasColumnName(nameof(Gs3Account.Balance))
            .HasPrecision(18, 2)
            .IsRequired();
        builder.Property(u => u.Currency)
            .HasColumnName(nameof(Gs3Account.Currency));
        builder.Property(u => u.Status)
            .HasColumnName(nameof(Gs3Account.Status));
        // IsUnique(false) keeps the index non-unique, so duplicate account numbers are accepted.
        builder.HasIndex(u => u.AccountNumber).IsUnique(false);
        EntityConfigurationHelper.AddBalanceCheckConstraints(builder);
    }
}
