/*
 * Maps the transaction analytical record, which holds one account movement with its amount, its
 * balance before and after, currency, type, status, account type, balance policy, time, initiator
 * and reference. Most columns are NOT NULL, while transaction group id, currency and reference are
 * left to convention. The balance policy column gets a database default.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.DomainModels.Enums;

namespace PgsqlRepositories.Persistence.Configurations;

public class TransactionAnalyticalRecordConfiguration : EntityConfigurationBase<TransactionAnalyticalRecord>
{
    public override void Configure(EntityTypeBuilder<TransactionAnalyticalRecord> builder)
    {
        base.Configure(builder);

        builder.Property(u => u.AccountId)
            .HasColumnName("AccountId")
            .IsRequired();

        builder.Property(u => u.AccountNumber)
            .HasColumnName("AccountNumber")
            .IsRequired();

        builder.Property(u => u.TransactionGroupId)
            .HasColumnName("TransactionGroupId");

        // Amount, OldBalance and NewBalance share precision 18 and scale 2, so 250.4 is stored as
        // 250.40 in each.
        builder.Property(u => u.Amount)
            .HasColumnName("Amount")
            .HasPrecision(18, 2)
            .IsRequired();

        builder.Property(u => u.OldBalance)
            .HasColumnName("OldBalance")
            .HasPrecision(18, 2)
            .IsRequired();

        builder.Property(u => u.NewBalance)
            .HasColumnName("NewBalance")
            .HasPrecision(18, 2)
            .IsRequired();

        builder.Property(u => u.Currency)
            .HasColumnName("Currency");

        builder.Property(u => u.TransactionType)
            .HasColumnName("TransactionType")
            .IsRequired();

        builder.Property(u => u.Status)
            .HasColumnName("Status")
            .IsRequired();

        builder.Property(u => u.AccountType)
            .HasColumnName("AccountType")
            .IsRequired();

        // With a database default, EF Core omits this column on insert while the property still
        // holds its CLR default value, so such a row is stored with RequireSufficientBalance.
        builder.Property(u => u.BalancePolicy)
            .HasColumnName("BalancePolicy")
            .IsRequired()
            .HasDefaultValue(TransactionBalancePolicy.RequireSufficientBalance);

        builder.Property(u => u.Timestamp)
            .HasColumnName("Timestamp")
            .IsRequired();

        builder.Property(u => u.InitiatedBy)
            .HasColumnName("InitiatedBy")
            .IsRequired();

        builder.Property(u => u.Reference)
            .HasColumnName("Reference");



    }

}
