/*
 * Maps the microinsurance account entity to its columns on top of the shared base setup. Holder
 * number, account number and name are required, the two text columns are capped at 20 characters,
 * the balance is an exact two-decimal value, and the account number gets a non-unique index.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;

namespace PgsqlRepositories.Persistence.Configurations;

public class MicroinsuranceAccountConfiguration : EntityConfigurationBase<MicroinsuranceAccount>
{
    public override void Configure(EntityTypeBuilder<MicroinsuranceAccount> builder)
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

        builder.Property(u => u.Currency)
            .HasColumnName("Currency");

        builder.Property(u => u.Status)
            .HasColumnName("Status");

        // Non-unique, so two rows may share an account number; the index only speeds up lookups by
        // it.
        builder.HasIndex(u => u.AccountNumber).IsUnique(false);
    }

}
