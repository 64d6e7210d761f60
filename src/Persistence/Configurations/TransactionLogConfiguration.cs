/*
 * Maps transaction log rows to a required status and convention-driven message, error code, level,
 * user id and JSON payload columns. It also adds a required link from each log to its transaction
 * record.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PgsqlRepositories.DomainModels.Entities;

namespace PgsqlRepositories.Persistence.Configurations;

public class TransactionLogConfiguration : EntityConfigurationBase<TransactionRecordLog>
{
    public override void Configure(EntityTypeBuilder<TransactionRecordLog> builder)
    {
        base.Configure(builder);

        builder.Property(u => u.Status)
            .HasColumnName("Status")
            .IsRequired();

        builder.Property(u => u.Message)
            .HasColumnName("Message");

        builder.Property(u => u.ErrorCode)
            .HasColumnName("ErrorCode");

        builder.Property(u => u.LogLevel)
            .HasColumnName("LogLevel");

        builder.Property(u => u.PerformedByUserId)
            .HasColumnName("PerformedByUserId");

        builder.Property(u => u.PayloadJson)
            .HasColumnName("PayloadJson");

        // Each log belongs to exactly one transaction record, which lists its logs in
        // TransactionLogs. Because the relationship is required, EF Core by convention deletes the
        // logs when the record is deleted.
        builder.HasOne(tl => tl.TransactionRecord)
            .WithMany(tr => tr.TransactionLogs)
            .HasForeignKey(tl => tl.TransactionRecordId)
            .IsRequired();
    }

}
