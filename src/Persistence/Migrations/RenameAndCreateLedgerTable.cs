/*
 * Renames twelve existing tables, with their columns, keys and indexes, from PascalCase to
 * snake_case, and adds three ledger tables; Down reverses every step. Up drops the two foreign
 * keys first, then the twelve primary keys, because PostgreSQL will not drop a key that a foreign
 * key still references. It then renames the tables, then the columns and indexes inside the
 * already renamed tables, and requests the timescaledb and uuid-ossp extensions. After that it
 * adds the keys back under lower-case names, creates the ledger tables and adds the foreign keys
 * back last. Renames keep the stored rows, but Down drops the ledger tables together with their
 * contents. The paired Designer model records the schema this produces, and the two must agree
 * name for name.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace PgsqlRepositories.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class RenameAndCreateLedgerTable : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both foreign keys go first. The keys they point at, on LoanAccounts and
            // TransactionRecords, are dropped below, and PostgreSQL rejects dropping a referenced
            // key while a constraint still depends on it. From here until the foreign keys are
            // added back at the end of Up, the database does not check that late-fee rows point at
            // an existing loan account.
            migrationBuilder.DropForeignKey(
                name: "FK_LoanLateFeeAccounts_LoanAccounts_LoanAccountId",
                table: "LoanLateFeeAccounts");

            // This constraint cascades deletes from a transaction record to its log rows. It is
            // added back with the same cascade rule under a snake_case name once the renamed key
            // exists again. The name given here must match the one stored in the database exactly,
            // including case, or the drop fails and the migration stops.
            migrationBuilder.DropForeignKey(
                name: "FK_TransactionRecordLogs_TransactionRecords_TransactionRecordId",
                table: "TransactionRecordLogs");

            // Each primary key is dropped here and added again later as pk_ plus the new table
            // name. Dropping a key also drops the unique index PostgreSQL built for it, so lookups
            // by id have no index until the matching AddPrimaryKey runs.
            migrationBuilder.DropPrimaryKey(
                name: "PK_TransactionRecords",
                table: "TransactionRecords");

            // This is the log table's own key. Its foreign key to TransactionRecords is already
            // gone, so only this table's constraint is affected.
            migrationBuilder.DropPrimaryKey(
                name: "PK_TransactionRecordLogs",
                table: "TransactionRecordLogs");

            // With both foreign keys removed, none of the remaining keys is referenced by
            // anything. The order of the drops that follow is therefore free.
            migrationBuilder.DropPrimaryKey(
                name: "PK_SavingsAccounts",
                table: "SavingsAccounts");

            migrationBuilder.DropPrimaryKey(
                name: "PK_MicroinsuranceAccounts",
                table: "MicroinsuranceAccounts");

            migrationBuilder.DropPrimaryKey(
                name: "PK_LoanLossReserveAccounts",
                table: "LoanLossReserveAccounts");

            // LoanLateFeeAccounts is both a child table, whose foreign key was removed first, and
            // a table with its own key. Its unique index on LoanAccountId is not a constraint, so
            // it is kept and only renamed further down rather than dropped.
            migrationBuilder.DropPrimaryKey(
                name: "PK_LoanLateFeeAccounts",
                table: "LoanLateFeeAccounts");

            // LoanAccounts' key is the target of the late-fee foreign key. This drop succeeds only
            // because that foreign key was removed at the top of Up.
            migrationBuilder.DropPrimaryKey(
                name: "PK_LoanAccounts",
                table: "LoanAccounts");

            migrationBuilder.DropPrimaryKey(
                name: "PK_InvestmentAccounts",
                table: "InvestmentAccounts");

            migrationBuilder.DropPrimaryKey(
                name: "PK_CurrentAccounts",
                table: "CurrentAccounts");

            migrationBuilder.DropPrimaryKey(
                name: "PK_CashAtHandAccounts",
                table: "CashAtHandAccounts");

            migrationBuilder.DropPrimaryKey(
                name: "PK_CashAtBankAccounts",
                table: "CashAtBankAccounts");

            // The link table between account holders and accounts loses its key last. Its key
            // column is renamed further down before the key comes back under its new name.
            migrationBuilder.DropPrimaryKey(
                name: "PK_AccountHolderToAccounts",
                table: "AccountHolderToAccounts");

            // All table renames run before any column or index rename, because every later
            // RenameColumn and RenameIndex in Up names its table by the new snake_case name.
            // Moving a column rename above its table rename would make it target a table name that
            // does not exist yet. Npgsql quotes identifiers, so the mixed-case old names must
            // match exactly.
            migrationBuilder.RenameTable(
                name: "TransactionRecords",
                newName: "transaction_records");

            // Renaming the log table leaves its rows, its remaining index and its column types as
            // they are. Only the name changes, so no data is copied.
            migrationBuilder.RenameTable(
                name: "TransactionRecordLogs",
                newName: "transaction_record_logs");

            // A RenameTable fails in PostgreSQL if a relation with the target name already exists.
            // None of these snake_case names may therefore be present in the schema before Up
            // runs.
            migrationBuilder.RenameTable(
                name: "SavingsAccounts",
                newName: "savings_accounts");

            migrationBuilder.RenameTable(
                name: "MicroinsuranceAccounts",
                newName: "microinsurance_accounts");

            migrationBuilder.RenameTable(
                name: "LoanLossReserveAccounts",
                newName: "loan_loss_reserve_accounts");

            // The late-fee rows keep their loan account values through the rename. When the
            // foreign key is added back, every existing row must still match a loan account, or
            // that step fails.
            migrationBuilder.RenameTable(
                name: "LoanLateFeeAccounts",
                newName: "loan_late_fee_accounts");

            migrationBuilder.RenameTable(
                name: "LoanAccounts",
                newName: "loan_accounts");

            migrationBuilder.RenameTable(
                name: "InvestmentAccounts",
                newName: "investment_accounts");

            migrationBuilder.RenameTable(
                name: "CurrentAccounts",
                newName: "current_accounts");

            migrationBuilder.RenameTable(
                name: "CashAtHandAccounts",
                newName: "cash_at_hand_accounts");

            migrationBuilder.RenameTable(
                name: "CashAtBankAccounts",
                newName: "cash_at_bank_accounts");

            // This is the last table rename. The Designer maps the AccountHolderToAccount entity
            // to this exact name through ToTable, so a change to one must be made in the other as
            // well.
            migrationBuilder.RenameTable(
                name: "AccountHolderToAccounts",
                newName: "account_holder_to_accounts");

            // Column work for transaction_records starts here and addresses the table only by its
            // new name. The Designer gives this column the type timestamp with time zone and the
            // other dates timestamptz; PostgreSQL treats these as the same type, and a rename
            // changes neither.
            migrationBuilder.RenameColumn(
                name: "Timestamp",
                table: "transaction_records",
                newName: "timestamp");

            // Each RenameColumn is an in-place rename of the column. The status integers, amounts
            // and balances already stored are left as they are, and no value is converted.
            migrationBuilder.RenameColumn(
                name: "Status",
                table: "transaction_records",
                newName: "status");

            migrationBuilder.RenameColumn(
                name: "Reference",
                table: "transaction_records",
                newName: "reference");

            migrationBuilder.RenameColumn(
                name: "Currency",
                table: "transaction_records",
                newName: "currency");

            migrationBuilder.RenameColumn(
                name: "Amount",
                table: "transaction_records",
                newName: "amount");

            // transaction_type and account_type are integer columns that the model reads as int.
            // Renaming them does not change which numbers are stored or how they are read back.
            migrationBuilder.RenameColumn(
                name: "TransactionType",
                table: "transaction_records",
                newName: "transaction_type");

            // transaction_group_id is the only nullable uuid column in this table (Guid? in the
            // model). The rename keeps existing nulls as nulls.
            migrationBuilder.RenameColumn(
                name: "TransactionGroupId",
                table: "transaction_records",
                newName: "transaction_group_id");

            // old_balance, new_balance and amount are double precision columns. The rename leaves
            // their stored values unchanged to the last bit.
            migrationBuilder.RenameColumn(
                name: "OldBalance",
                table: "transaction_records",
                newName: "old_balance");

            migrationBuilder.RenameColumn(
                name: "NewBalance",
                table: "transaction_records",
                newName: "new_balance");

            migrationBuilder.RenameColumn(
                name: "LastModifiedDate",
                table: "transaction_records",
                newName: "last_modified_date");

            migrationBuilder.RenameColumn(
                name: "LastModifiedBy",
                table: "transaction_records",
                newName: "last_modified_by");

            migrationBuilder.RenameColumn(
                name: "IsDeleted",
                table: "transaction_records",
                newName: "is_deleted");

            migrationBuilder.RenameColumn(
                name: "InitiatedBy",
                table: "transaction_records",
                newName: "initiated_by");

            // created_by is required in the model, and this migration alters no nullability.
            // Inserts that leave it out are still rejected after the rename.
            migrationBuilder.RenameColumn(
                name: "CreatedBy",
                table: "transaction_records",
                newName: "created_by");

            // PostgreSQL attaches a column default to the column itself, not to its name, so
            // create_date keeps its now() default through the rename. EF Core leaves a
            // value-generated property out of the insert while it still holds its CLR default,
            // which lets the database fill in the time.
            migrationBuilder.RenameColumn(
                name: "CreateDate",
                table: "transaction_records",
                newName: "create_date");

            migrationBuilder.RenameColumn(
                name: "AccountType",
                table: "transaction_records",
                newName: "account_type");

            migrationBuilder.RenameColumn(
                name: "AccountNumber",
                table: "transaction_records",
                newName: "account_number");

            migrationBuilder.RenameColumn(
                name: "AccountId",
                table: "transaction_records",
                newName: "account_id");

            // The key column must carry its new name before its primary key is added back, because
            // that AddPrimaryKey names transaction_record_id. The foreign key from the log table
            // at the end of Up also references this column.
            migrationBuilder.RenameColumn(
                name: "TransactionRecordId",
                table: "transaction_records",
                newName: "transaction_record_id");

            // The log table's columns are renamed next. Their order among themselves is free, as
            // long as every call uses the table name set above.
            migrationBuilder.RenameColumn(
                name: "Status",
                table: "transaction_record_logs",
                newName: "status");

            migrationBuilder.RenameColumn(
                name: "Message",
                table: "transaction_record_logs",
                newName: "message");

            // This transaction_record_id is the foreign key column; the column of the same name in
            // transaction_records is the key. The AddForeignKey at the end of Up joins the two by
            // these names.
            migrationBuilder.RenameColumn(
                name: "TransactionRecordId",
                table: "transaction_record_logs",
                newName: "transaction_record_id");

            migrationBuilder.RenameColumn(
                name: "PerformedByUserId",
                table: "transaction_record_logs",
                newName: "performed_by_user_id");

            migrationBuilder.RenameColumn(
                name: "PayloadJson",
                table: "transaction_record_logs",
                newName: "payload_json");

            migrationBuilder.RenameColumn(
                name: "LogLevel",
                table: "transaction_record_logs",
                newName: "log_level");

            migrationBuilder.RenameColumn(
                name: "LastModifiedDate",
                table: "transaction_record_logs",
                newName: "last_modified_date");

            migrationBuilder.RenameColumn(
                name: "LastModifiedBy",
                table: "transaction_record_logs",
                newName: "last_modified_by");

            migrationBuilder.RenameColumn(
                name: "IsDeleted",
                table: "transaction_record_logs",
                newName: "is_deleted");

            migrationBuilder.RenameColumn(
                name: "ErrorCode",
                table: "transaction_record_logs",
                newName: "error_code");

            migrationBuilder.RenameColumn(
                name: "CreatedBy",
                table: "transaction_record_logs",
                newName: "created_by");

            migrationBuilder.RenameColumn(
                name: "CreateDate",
                table: "transaction_record_logs",
                newName: "create_date");

            // The log table's key column gets its snake_case name here, which the re-added
            // pk_transaction_record_logs needs.
            migrationBuilder.RenameColumn(
                name: "TransactionRecordLogId",
                table: "transaction_record_logs",
                newName: "transaction_record_log_id");

            // Indexes are renamed, not rebuilt. This non-unique index on transaction_record_id
            // therefore keeps serving lookups of a record's logs, including those PostgreSQL makes
            // when a record's deletion cascades. Its table argument already uses the new name,
            // which is why the table rename has to run earlier.
            migrationBuilder.RenameIndex(
                name: "IX_TransactionRecordLogs_TransactionRecordId",
                table: "transaction_record_logs",
                newName: "ix_transaction_record_logs_transaction_record_id");

            // savings_accounts shows the pattern used for the account tables. Status, currency and
            // balance come first, then the audit columns, then the account name and numbers, and
            // last the key column that the re-added primary key will use.
            migrationBuilder.RenameColumn(
                name: "Status",
                table: "savings_accounts",
                newName: "status");

            migrationBuilder.RenameColumn(
                name: "Currency",
                table: "savings_accounts",
                newName: "currency");

            migrationBuilder.RenameColumn(
                name: "Balance",
                table: "savings_accounts",
                newName: "balance");

            migrationBuilder.RenameColumn(
                name: "LastModifiedDate",
                table: "savings_accounts",
                newName: "last_modified_date");

            migrationBuilder.RenameColumn(
                name: "LastModifiedBy",
                table: "savings_accounts",
                newName: "last_modified_by");

            // Every table in this migration has a boolean is_deleted column. Its values are not
            // touched, so rows marked deleted stay marked and remain in the table.
            migrationBuilder.RenameColumn(
                name: "IsDeleted",
                table: "savings_accounts",
                newName: "is_deleted");

            migrationBuilder.RenameColumn(
                name: "CreatedBy",
                table: "savings_accounts",
                newName: "created_by");

            migrationBuilder.RenameColumn(
                name: "CreateDate",
                table: "savings_accounts",
                newName: "create_date");

            migrationBuilder.RenameColumn(
                name: "AccountNumber",
                table: "savings_accounts",
                newName: "account_number");

            migrationBuilder.RenameColumn(
                name: "AccountName",
                table: "savings_accounts",
                newName: "account_name");

            migrationBuilder.RenameColumn(
                name: "AccountHolderNumber",
                table: "savings_accounts",
                newName: "account_holder_number");

            // Renaming the key column while its primary key is dropped lets pk_savings_accounts be
            // created on savings_account_id later. PostgreSQL would also rename a column under a
            // live constraint, but that constraint would keep its old PK_ name.
            migrationBuilder.RenameColumn(
                name: "SavingsAccountId",
                table: "savings_accounts",
                newName: "savings_account_id");

            // microinsurance_accounts shares the column name account_number with
            // microinsurance_account_ledgers created below. No constraint connects the two tables.
            migrationBuilder.RenameColumn(
                name: "Status",
                table: "microinsurance_accounts",
                newName: "status");

            migrationBuilder.RenameColumn(
                name: "Currency",
                table: "microinsurance_accounts",
                newName: "currency");

            migrationBuilder.RenameColumn(
                name: "Balance",
                table: "microinsurance_accounts",
                newName: "balance");

            migrationBuilder.RenameColumn(
                name: "LastModifiedDate",
                table: "microinsurance_accounts",
                newName: "last_modified_date");

            migrationBuilder.RenameColumn(
                name: "LastModifiedBy",
                table: "microinsurance_accounts",
                newName: "last_modified_by");

            migrationBuilder.RenameColumn(
                name: "IsDeleted",
                table: "microinsurance_accounts",
                newName: "is_deleted");

            migrationBuilder.RenameColumn(
                name: "CreatedBy",
                table: "microinsurance_accounts",
                newName: "created_by");

            migrationBuilder.RenameColumn(
                name: "CreateDate",
                table: "microinsurance_accounts",
                newName: "create_date");

            migrationBuilder.RenameColumn(
                name: "AccountNumber",
                table: "microinsurance_accounts",
                newName: "account_number");

            migrationBuilder.RenameColumn(
                name: "AccountName",
                table: "microinsurance_accounts",
                newName: "account_name");

            migrationBuilder.RenameColumn(
                name: "AccountHolderNumber",
                table: "microinsurance_accounts",
                newName: "account_holder_number");

            // This is the last microinsurance column. The table now holds only snake_case names,
            // ready for pk_microinsurance_accounts.
            migrationBuilder.RenameColumn(
                name: "MicroinsuranceAccountId",
                table: "microinsurance_accounts",
                newName: "microinsurance_account_id");

            // In the model, loan_loss_reserve_accounts has no relationship to loan_accounts,
            // unlike the late-fee table. It needs no constraint work beyond its own key.
            migrationBuilder.RenameColumn(
                name: "Status",
                table: "loan_loss_reserve_accounts",
                newName: "status");

            migrationBuilder.RenameColumn(
                name: "Currency",
                table: "loan_loss_reserve_accounts",
                newName: "currency");

            migrationBuilder.RenameColumn(
                name: "Balance",
                table: "loan_loss_reserve_accounts",
                newName: "balance");

            migrationBuilder.RenameColumn(
                name: "LastModifiedDate",
                table: "loan_loss_reserve_accounts",
                newName: "last_modified_date");

            migrationBuilder.RenameColumn(
                name: "LastModifiedBy",
                table: "loan_loss_reserve_accounts",
                newName: "last_modified_by");

            migrationBuilder.RenameColumn(
                name: "IsDeleted",
                table: "loan_loss_reserve_accounts",
                newName: "is_deleted");

            migrationBuilder.RenameColumn(
                name: "CreatedBy",
                table: "loan_loss_reserve_accounts",
                newName: "created_by");

            migrationBuilder.RenameColumn(
                name: "CreateDate",
                table: "loan_loss_reserve_accounts",
                newName: "create_date");

            migrationBuilder.RenameColumn(
                name: "AccountNumber",
                table: "loan_loss_reserve_accounts",
                newName: "account_number");

            migrationBuilder.RenameColumn(
                name: "AccountName",
                table: "loan_loss_reserve_accounts",
                newName: "account_name");

            migrationBuilder.RenameColumn(
                name: "AccountHolderNumber",
                table: "loan_loss_reserve_accounts",
                newName: "account_holder_number");

            migrationBuilder.RenameColumn(
                name: "LoanLossReserveAccountId",
                table: "loan_loss_reserve_accounts",
                newName: "loan_loss_reserve_account_id");

            // loan_late_fee_accounts has one column more than the plain account tables:
            // loan_account_id, which points at its loan account.
            migrationBuilder.RenameColumn(
                name: "Status",
                table: "loan_late_fee_accounts",
                newName: "status");

            migrationBuilder.RenameColumn(
                name: "Currency",
                table: "loan_late_fee_accounts",
                newName: "currency");

            migrationBuilder.RenameColumn(
                name: "Balance",
                table: "loan_late_fee_accounts",
                newName: "balance");

            // This column is renamed while no foreign key is attached, and the value in each row
            // stays the same. The unique index over it follows the rename on its own, because
            // PostgreSQL indexes refer to columns, not to column names.
            migrationBuilder.RenameColumn(
                name: "LoanAccountId",
                table: "loan_late_fee_accounts",
                newName: "loan_account_id");

            migrationBuilder.RenameColumn(
                name: "LastModifiedDate",
                table: "loan_late_fee_accounts",
                newName: "last_modified_date");

            migrationBuilder.RenameColumn(
                name: "LastModifiedBy",
                table: "loan_late_fee_accounts",
                newName: "last_modified_by");

            migrationBuilder.RenameColumn(
                name: "IsDeleted",
                table: "loan_late_fee_accounts",
                newName: "is_deleted");

            migrationBuilder.RenameColumn(
                name: "CreatedBy",
                table: "loan_late_fee_accounts",
                newName: "created_by");

            migrationBuilder.RenameColumn(
                name: "CreateDate",
                table: "loan_late_fee_accounts",
                newName: "create_date");

            migrationBuilder.RenameColumn(
                name: "AccountNumber",
                table: "loan_late_fee_accounts",
                newName: "account_number");

            migrationBuilder.RenameColumn(
                name: "AccountName",
                table: "loan_late_fee_accounts",
                newName: "account_name");

            migrationBuilder.RenameColumn(
                name: "AccountHolderNumber",
                table: "loan_late_fee_accounts",
                newName: "account_holder_number");

            // The late-fee key column is renamed last in this table, ahead of
            // pk_loan_late_fee_accounts being added.
            migrationBuilder.RenameColumn(
                name: "LoanLateFeeAccountId",
                table: "loan_late_fee_accounts",
                newName: "loan_late_fee_account_id");

            // Only the index's name changes; the index stays unique. Each loan account can still
            // have at most one late-fee account, which matches the one-to-one LateFeeAccount
            // navigation in the Designer model.
            migrationBuilder.RenameIndex(
                name: "IX_LoanLateFeeAccounts_LoanAccountId",
                table: "loan_late_fee_accounts",
                newName: "ix_loan_late_fee_accounts_loan_account_id");

            // loan_accounts differs from the plain account tables by its disbursed_amount column.
            // Otherwise it gets the same renames.
            migrationBuilder.RenameColumn(
                name: "Status",
                table: "loan_accounts",
                newName: "status");

            migrationBuilder.RenameColumn(
                name: "Currency",
                table: "loan_accounts",
                newName: "currency");

            migrationBuilder.RenameColumn(
                name: "Balance",
                table: "loan_accounts",
                newName: "balance");

            migrationBuilder.RenameColumn(
                name: "LastModifiedDate",
                table: "loan_accounts",
                newName: "last_modified_date");

            migrationBuilder.RenameColumn(
                name: "LastModifiedBy",
                table: "loan_accounts",
                newName: "last_modified_by");

            migrationBuilder.RenameColumn(
                name: "IsDeleted",
                table: "loan_accounts",
                newName: "is_deleted");

            // disbursed_amount exists only in loan_accounts, and its double precision values pass
            // through the rename as they are.
            migrationBuilder.RenameColumn(
                name: "DisbursedAmount",
                table: "loan_accounts",
                newName: "disbursed_amount");

            migrationBuilder.RenameColumn(
                name: "CreatedBy",
                table: "loan_accounts",
                newName: "created_by");

            migrationBuilder.RenameColumn(
                name: "CreateDate",
                table: "loan_accounts",
                newName: "create_date");

            migrationBuilder.RenameColumn(
                name: "AccountNumber",
                table: "loan_accounts",
                newName: "account_number");

            migrationBuilder.RenameColumn(
                name: "AccountName",
                table: "loan_accounts",
                newName: "account_name");

            migrationBuilder.RenameColumn(
                name: "AccountHolderNumber",
                table: "loan_accounts",
                newName: "account_holder_number");

            // loan_account_id is both this table's key column and the name of the referencing
            // column in loan_late_fee_accounts. The foreign key added at the end of Up pairs these
            // two columns.
            migrationBuilder.RenameColumn(
                name: "LoanAccountId",
                table: "loan_accounts",
                newName: "loan_account_id");

            // investment_accounts, current_accounts, cash_at_hand_accounts and
            // cash_at_bank_accounts have the same column set as savings_accounts. They are renamed
            // in the same order.
            migrationBuilder.RenameColumn(
                name: "Status",
                table: "investment_accounts",
                newName: "status");

            migrationBuilder.RenameColumn(
                name: "Currency",
                table: "investment_accounts",
                newName: "currency");

            migrationBuilder.RenameColumn(
                name: "Balance",
                table: "investment_accounts",
                newName: "balance");

            migrationBuilder.RenameColumn(
                name: "LastModifiedDate",
                table: "investment_accounts",
                newName: "last_modified_date");

            migrationBuilder.RenameColumn(
                name: "LastModifiedBy",
                table: "investment_accounts",
                newName: "last_modified_by");

            migrationBuilder.RenameColumn(
                name: "IsDeleted",
                table: "investment_accounts",
                newName: "is_deleted");

            migrationBuilder.RenameColumn(
                name: "CreatedBy",
                table: "investment_accounts",
                newName: "created_by");

            migrationBuilder.RenameColumn(
                name: "CreateDate",
                table: "investment_accounts",
                newName: "create_date");

            migrationBuilder.RenameColumn(
                name: "AccountNumber",
                table: "investment_accounts",
                newName: "account_number");

            migrationBuilder.RenameColumn(
                name: "AccountName",
                table: "investment_accounts",
                newName: "account_name");

            migrationBuilder.RenameColumn(
                name: "AccountHolderNumber",
                table: "investment_accounts",
                newName: "account_holder_number");

            // The investment key column gets its new name, which pk_investment_accounts uses
            // below.
            migrationBuilder.RenameColumn(
                name: "InvestmentAccountId",
                table: "investment_accounts",
                newName: "investment_account_id");

            // Renames for current_accounts start here and follow the savings pattern column for
            // column.
            migrationBuilder.RenameColumn(
                name: "Status",
                table: "current_accounts",
                newName: "status");

            migrationBuilder.RenameColumn(
                name: "Currency",
                table: "current_accounts",
                newName: "currency");

            migrationBuilder.RenameColumn(
                name: "Balance",
                table: "current_accounts",
                newName: "balance");

            migrationBuilder.RenameColumn(
                name: "LastModifiedDate",
                table: "current_accounts",
                newName: "last_modified_date");

            migrationBuilder.RenameColumn(
                name: "LastModifiedBy",
                table: "current_accounts",
                newName: "last_modified_by");

            migrationBuilder.RenameColumn(
                name: "IsDeleted",
                table: "current_accounts",
                newName: "is_deleted");

            migrationBuilder.RenameColumn(
                name: "CreatedBy",
                table: "current_accounts",
                newName: "created_by");

            migrationBuilder.RenameColumn(
                name: "CreateDate",
                table: "current_accounts",
                newName: "create_date");

            migrationBuilder.RenameColumn(
                name: "AccountNumber",
                table: "current_accounts",
                newName: "account_number");

            migrationBuilder.RenameColumn(
                name: "AccountName",
                table: "current_accounts",
                newName: "account_name");

            migrationBuilder.RenameColumn(
                name: "AccountHolderNumber",
                table: "current_accounts",
                newName: "account_holder_number");

            // The current account key column is renamed last, ready for pk_current_accounts.
            migrationBuilder.RenameColumn(
                name: "CurrentAccountId",
                table: "current_accounts",
                newName: "current_account_id");

            // cash_at_hand_accounts has the same name stem as cash_at_hand_account_ledgers created
            // below, but no constraint in that table references this table's id.
            migrationBuilder.RenameColumn(
                name: "Status",
                table: "cash_at_hand_accounts",
                newName: "status");

            migrationBuilder.RenameColumn(
                name: "Currency",
                table: "cash_at_hand_accounts",
                newName: "currency");

            migrationBuilder.RenameColumn(
                name: "Balance",
                table: "cash_at_hand_accounts",
                newName: "balance");

            migrationBuilder.RenameColumn(
                name: "LastModifiedDate",
                table: "cash_at_hand_accounts",
                newName: "last_modified_date");

            migrationBuilder.RenameColumn(
                name: "LastModifiedBy",
                table: "cash_at_hand_accounts",
                newName: "last_modified_by");

            migrationBuilder.RenameColumn(
                name: "IsDeleted",
                table: "cash_at_hand_accounts",
                newName: "is_deleted");

            migrationBuilder.RenameColumn(
                name: "CreatedBy",
                table: "cash_at_hand_accounts",
                newName: "created_by");

            migrationBuilder.RenameColumn(
                name: "CreateDate",
                table: "cash_at_hand_accounts",
                newName: "create_date");

            migrationBuilder.RenameColumn(
                name: "AccountNumber",
                table: "cash_at_hand_accounts",
                newName: "account_number");

            migrationBuilder.RenameColumn(
                name: "AccountName",
                table: "cash_at_hand_accounts",
                newName: "account_name");

            migrationBuilder.RenameColumn(
                name: "AccountHolderNumber",
                table: "cash_at_hand_accounts",
                newName: "account_holder_number");

            // The cash-at-hand key column is renamed ahead of its primary key.
            migrationBuilder.RenameColumn(
                name: "CashAtHandAccountId",
                table: "cash_at_hand_accounts",
                newName: "cash_at_hand_account_id");

            // cash_at_bank_accounts is the last account table of this shape to be renamed.
            migrationBuilder.RenameColumn(
                name: "Status",
                table: "cash_at_bank_accounts",
                newName: "status");

            migrationBuilder.RenameColumn(
                name: "Currency",
                table: "cash_at_bank_accounts",
                newName: "currency");

            migrationBuilder.RenameColumn(
                name: "Balance",
                table: "cash_at_bank_accounts",
                newName: "balance");

            migrationBuilder.RenameColumn(
                name: "LastModifiedDate",
                table: "cash_at_bank_accounts",
                newName: "last_modified_date");

            migrationBuilder.RenameColumn(
                name: "LastModifiedBy",
                table: "cash_at_bank_accounts",
                newName: "last_modified_by");

            migrationBuilder.RenameColumn(
                name: "IsDeleted",
                table: "cash_at_bank_accounts",
                newName: "is_deleted");

            migrationBuilder.RenameColumn(
                name: "CreatedBy",
                table: "cash_at_bank_accounts",
                newName: "created_by");

            migrationBuilder.RenameColumn(
                name: "CreateDate",
                table: "cash_at_bank_accounts",
                newName: "create_date");

            migrationBuilder.RenameColumn(
                name: "AccountNumber",
                table: "cash_at_bank_accounts",
                newName: "account_number");

            migrationBuilder.RenameColumn(
                name: "AccountName",
                table: "cash_at_bank_accounts",
                newName: "account_name");

            migrationBuilder.RenameColumn(
                name: "AccountHolderNumber",
                table: "cash_at_bank_accounts",
                newName: "account_holder_number");

            // The cash-at-bank key column is renamed; pk_cash_at_bank_accounts is added on it
            // below.
            migrationBuilder.RenameColumn(
                name: "CashAtBankAccountId",
                table: "cash_at_bank_accounts",
                newName: "cash_at_bank_account_id");

            // account_holder_to_accounts has no status, currency, balance or name columns. Its
            // renames start with the audit columns and end with its key.
            migrationBuilder.RenameColumn(
                name: "LastModifiedDate",
                table: "account_holder_to_accounts",
                newName: "last_modified_date");

            migrationBuilder.RenameColumn(
                name: "LastModifiedBy",
                table: "account_holder_to_accounts",
                newName: "last_modified_by");

            migrationBuilder.RenameColumn(
                name: "IsDeleted",
                table: "account_holder_to_accounts",
                newName: "is_deleted");

            migrationBuilder.RenameColumn(
                name: "CreatedBy",
                table: "account_holder_to_accounts",
                newName: "created_by");

            migrationBuilder.RenameColumn(
                name: "CreateDate",
                table: "account_holder_to_accounts",
                newName: "create_date");

            // account_type is an integer here as in transaction_records, and the rename leaves the
            // stored numbers unchanged.
            migrationBuilder.RenameColumn(
                name: "AccountType",
                table: "account_holder_to_accounts",
                newName: "account_type");

            migrationBuilder.RenameColumn(
                name: "AccountNumber",
                table: "account_holder_to_accounts",
                newName: "account_number");

            // account_id has no foreign key in the model, so renaming it affects no constraint.
            migrationBuilder.RenameColumn(
                name: "AccountId",
                table: "account_holder_to_accounts",
                newName: "account_id");

            migrationBuilder.RenameColumn(
                name: "AccountHolderNumber",
                table: "account_holder_to_accounts",
                newName: "account_holder_number");

            // This is the final column rename of Up. After it, every key column carries the name
            // its AddPrimaryKey expects.
            migrationBuilder.RenameColumn(
                name: "AccountHolderToAccountId",
                table: "account_holder_to_accounts",
                newName: "account_holder_to_account_id");

            // Npgsql turns these annotations into CREATE EXTENSION IF NOT EXISTS for timescaledb
            // and uuid-ossp. An extension that is already installed is left alone; one that is
            // absent must be installable by the connecting role. This step must come before the
            // CreateTable calls, because the ledger id columns default to uuid_generate_v4(), a
            // function from uuid-ossp.
            migrationBuilder.AlterDatabase()
                .Annotation("Npgsql:PostgresExtension:timescaledb", ",,")
                .Annotation("Npgsql:PostgresExtension:uuid-ossp", ",,");

            // Primary keys are added back only after the column renames, because each one names
            // its column by the new snake_case name. While adding a key, PostgreSQL builds a
            // unique index and checks existing rows for duplicates and nulls; these rows already
            // passed that check under the old key.
            migrationBuilder.AddPrimaryKey(
                name: "pk_transaction_records",
                table: "transaction_records",
                column: "transaction_record_id");

            // The log table gets its key back before the foreign key from logs to records is
            // added, though that foreign key depends only on pk_transaction_records.
            migrationBuilder.AddPrimaryKey(
                name: "pk_transaction_record_logs",
                table: "transaction_record_logs",
                column: "transaction_record_log_id");

            migrationBuilder.AddPrimaryKey(
                name: "pk_savings_accounts",
                table: "savings_accounts",
                column: "savings_account_id");

            migrationBuilder.AddPrimaryKey(
                name: "pk_microinsurance_accounts",
                table: "microinsurance_accounts",
                column: "microinsurance_account_id");

            migrationBuilder.AddPrimaryKey(
                name: "pk_loan_loss_reserve_accounts",
                table: "loan_loss_reserve_accounts",
                column: "loan_loss_reserve_account_id");

            migrationBuilder.AddPrimaryKey(
                name: "pk_loan_late_fee_accounts",
                table: "loan_late_fee_accounts",
                column: "loan_late_fee_account_id");

            // pk_loan_accounts must exist before the late-fee foreign key at the end of Up,
            // because PostgreSQL requires a foreign key to reference a primary key or unique
            // constraint.
            migrationBuilder.AddPrimaryKey(
                name: "pk_loan_accounts",
                table: "loan_accounts",
                column: "loan_account_id");

            migrationBuilder.AddPrimaryKey(
                name: "pk_investment_accounts",
                table: "investment_accounts",
                column: "investment_account_id");

            migrationBuilder.AddPrimaryKey(
                name: "pk_current_accounts",
                table: "current_accounts",
                column: "current_account_id");

            migrationBuilder.AddPrimaryKey(
                name: "pk_cash_at_hand_accounts",
                table: "cash_at_hand_accounts",
                column: "cash_at_hand_account_id");

            migrationBuilder.AddPrimaryKey(
                name: "pk_cash_at_bank_accounts",
                table: "cash_at_bank_accounts",
                column: "cash_at_bank_account_id");

            // This is the last primary key. Every renamed table now has a key named pk_ plus its
            // table name, as the Designer's HasName calls expect.
            migrationBuilder.AddPrimaryKey(
                name: "pk_account_holder_to_accounts",
                table: "account_holder_to_accounts",
                column: "account_holder_to_account_id");

            // Creates an empty ledger table for cash-at-bank entries. account_id and
            // transaction_id are required uuid columns with no foreign key or index. The database
            // therefore accepts ids that match no row, and keeps ledger rows when the referenced
            // rows are deleted.
            migrationBuilder.CreateTable(
                name: "cash_at_bank_account_ledgers",
                columns: table => new
                {
                    cash_at_bank_account_ledger_id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "uuid_generate_v4()"),
                    create_date = table.Column<DateTime>(type: "timestamptz", nullable: false, defaultValueSql: "now()"),
                    created_by = table.Column<string>(type: "text", nullable: false),
                    last_modified_date = table.Column<DateTime>(type: "timestamptz", nullable: true),
                    last_modified_by = table.Column<string>(type: "text", nullable: true),
                    is_deleted = table.Column<bool>(type: "boolean", nullable: false),
                    account_id = table.Column<Guid>(type: "uuid", nullable: false),
                    account_number = table.Column<string>(type: "text", nullable: true),
                    transaction_id = table.Column<Guid>(type: "uuid", nullable: false),
                    amount = table.Column<double>(type: "double precision", nullable: false),
                    new_balance = table.Column<double>(type: "double precision", nullable: false)
                },
                constraints: table =>
                {
                    // The key is declared as part of the table creation, so it applies from the
                    // first row. Its name must stay equal to the HasName in the Designer model.
                    table.PrimaryKey("pk_cash_at_bank_account_ledgers", x => x.cash_at_bank_account_ledger_id);
                });

            // The cash-at-hand ledger has the same column set. amount and new_balance are NOT NULL
            // double precision with no database default; EF Core writes the property value on
            // insert, which is 0 when left unset.
            migrationBuilder.CreateTable(
                name: "cash_at_hand_account_ledgers",
                columns: table => new
                {
                    cash_at_hand_account_ledger_id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "uuid_generate_v4()"),
                    create_date = table.Column<DateTime>(type: "timestamptz", nullable: false, defaultValueSql: "now()"),
                    created_by = table.Column<string>(type: "text", nullable: false),
                    last_modified_date = table.Column<DateTime>(type: "timestamptz", nullable: true),
                    last_modified_by = table.Column<string>(type: "text", nullable: true),
                    is_deleted = table.Column<bool>(type: "boolean", nullable: false),
                    account_id = table.Column<Guid>(type: "uuid", nullable: false),
                    account_number = table.Column<string>(type: "text", nullable: true),
                    transaction_id = table.Column<Guid>(type: "uuid", nullable: false),
                    amount = table.Column<double>(type: "double precision", nullable: false),
                    new_balance = table.Column<double>(type: "double precision", nullable: false)
                },
                constraints: table =>
                {
                    // In these ledgers, the nullable columns are last_modified_date,
                    // last_modified_by and account_number. create_date falls back to now(), but
                    // created_by and is_deleted must be supplied on every insert.
                    table.PrimaryKey("pk_cash_at_hand_account_ledgers", x => x.cash_at_hand_account_ledger_id);
                });

            // The microinsurance ledger repeats the same eleven columns. Because account_number is
            // nullable, a row may carry only account_id, and a query that matches on
            // account_number will not find such rows.
            migrationBuilder.CreateTable(
                name: "microinsurance_account_ledgers",
                columns: table => new
                {
                    microinsurance_account_ledger_id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "uuid_generate_v4()"),
                    create_date = table.Column<DateTime>(type: "timestamptz", nullable: false, defaultValueSql: "now()"),
                    created_by = table.Column<string>(type: "text", nullable: false),
                    last_modified_date = table.Column<DateTime>(type: "timestamptz", nullable: true),
                    last_modified_by = table.Column<string>(type: "text", nullable: true),
                    is_deleted = table.Column<bool>(type: "boolean", nullable: false),
                    account_id = table.Column<Guid>(type: "uuid", nullable: false),
                    account_number = table.Column<string>(type: "text", nullable: true),
                    transaction_id = table.Column<Guid>(type: "uuid", nullable: false),
                    amount = table.Column<double>(type: "double precision", nullable: false),
                    new_balance = table.Column<double>(type: "double precision", nullable: false)
                },
                constraints: table =>
                {
                    // The microinsurance ledger key is named as in the Designer, so the model and
                    // the schema agree.
                    table.PrimaryKey("pk_microinsurance_account_ledgers", x => x.microinsurance_account_ledger_id);
                });

            // The late-fee foreign key returns under a lower-case name with ON DELETE CASCADE, so
            // deleting a loan_accounts row also deletes its late-fee row. PostgreSQL checks every
            // existing late-fee row while adding the key, and the step fails if any
            // loan_account_id matches no loan account.
            migrationBuilder.AddForeignKey(
                name: "fk_loan_late_fee_accounts_loan_accounts_loan_account_id",
                table: "loan_late_fee_accounts",
                column: "loan_account_id",
                principalTable: "loan_accounts",
                principalColumn: "loan_account_id",
                onDelete: ReferentialAction.Cascade);

            // The name ends in a tilde because it was cut to PostgreSQL's 63-character identifier
            // limit, which the Designer records as MaxIdentifierLength. The full snake_case name
            // would be 68 characters, so it is kept at 62 and a ~ is added. Down must drop the key
            // by this exact shortened name. Deleting a transaction record deletes its log rows.
            migrationBuilder.AddForeignKey(
                name: "fk_transaction_record_logs_transaction_records_transaction_rec~",
                table: "transaction_record_logs",
                column: "transaction_record_id",
                principalTable: "transaction_records",
                principalColumn: "transaction_record_id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down runs the steps of Up in reverse. The snake_case foreign keys go first so the
            // keys they reference can be dropped, and the original PascalCase foreign keys come
            // back at the very end.
            migrationBuilder.DropForeignKey(
                name: "fk_loan_late_fee_accounts_loan_accounts_loan_account_id",
                table: "loan_late_fee_accounts");

            // This uses the same shortened name that Up created. Any other spelling makes the drop
            // fail and stops the rollback.
            migrationBuilder.DropForeignKey(
                name: "fk_transaction_record_logs_transaction_records_transaction_rec~",
                table: "transaction_record_logs");

            // Dropping the ledger tables discards every row written to them since Up ran. Rolling
            // back therefore loses the ledger contents, and running Up again recreates the tables
            // empty.
            migrationBuilder.DropTable(
                name: "cash_at_bank_account_ledgers");

            // The ledger tables have no foreign keys, so they can be dropped in any order and
            // before any rename.
            migrationBuilder.DropTable(
                name: "cash_at_hand_account_ledgers");

            migrationBuilder.DropTable(
                name: "microinsurance_account_ledgers");

            // The lower-case primary keys are removed so that the old PK_ names can be restored
            // once the columns have their PascalCase names again.
            migrationBuilder.DropPrimaryKey(
                name: "pk_transaction_records",
                table: "transaction_records");

            migrationBuilder.DropPrimaryKey(
                name: "pk_transaction_record_logs",
                table: "transaction_record_logs");

            migrationBuilder.DropPrimaryKey(
                name: "pk_savings_accounts",
                table: "savings_accounts");

            migrationBuilder.DropPrimaryKey(
                name: "pk_microinsurance_accounts",
                table: "microinsurance_accounts");

            migrationBuilder.DropPrimaryKey(
                name: "pk_loan_loss_reserve_accounts",
                table: "loan_loss_reserve_accounts");

            migrationBuilder.DropPrimaryKey(
                name: "pk_loan_late_fee_accounts",
                table: "loan_late_fee_accounts");

            // Dropping pk_loan_accounts is allowed here only because the late-fee foreign key was
            // dropped at the start of Down.
            migrationBuilder.DropPrimaryKey(
                name: "pk_loan_accounts",
                table: "loan_accounts");

            migrationBuilder.DropPrimaryKey(
                name: "pk_investment_accounts",
                table: "investment_accounts");

            migrationBuilder.DropPrimaryKey(
                name: "pk_current_accounts",
                table: "current_accounts");

            migrationBuilder.DropPrimaryKey(
                name: "pk_cash_at_hand_accounts",
                table: "cash_at_hand_accounts");

            migrationBuilder.DropPrimaryKey(
                name: "pk_cash_at_bank_accounts",
                table: "cash_at_bank_accounts");

            migrationBuilder.DropPrimaryKey(
                name: "pk_account_holder_to_accounts",
                table: "account_holder_to_accounts");

            // Tables get their PascalCase names back before their columns do. Every column and
            // index rename below addresses its table by the restored old name.
            migrationBuilder.RenameTable(
                name: "transaction_records",
                newName: "TransactionRecords");

            migrationBuilder.RenameTable(
                name: "transaction_record_logs",
                newName: "TransactionRecordLogs");

            migrationBuilder.RenameTable(
                name: "savings_accounts",
                newName: "SavingsAccounts");

            migrationBuilder.RenameTable(
                name: "microinsurance_accounts",
                newName: "MicroinsuranceAccounts");

            migrationBuilder.RenameTable(
                name: "loan_loss_reserve_accounts",
                newName: "LoanLossReserveAccounts");

            migrationBuilder.RenameTable(
                name: "loan_late_fee_accounts",
                newName: "LoanLateFeeAccounts");

            migrationBuilder.RenameTable(
                name: "loan_accounts",
                newName: "LoanAccounts");

            migrationBuilder.RenameTable(
                name: "investment_accounts",
                newName: "InvestmentAccounts");

            migrationBuilder.RenameTable(
                name: "current_accounts",
                newName: "CurrentAccounts");

            migrationBuilder.RenameTable(
                name: "cash_at_hand_accounts",
                newName: "CashAtHandAccounts");

            migrationBuilder.RenameTable(
                name: "cash_at_bank_accounts",
                newName: "CashAtBankAccounts");

            migrationBuilder.RenameTable(
                name: "account_holder_to_accounts",
                newName: "AccountHolderToAccounts");

            // The TransactionRecords columns get their PascalCase names back. As in Up, these are
            // in-place renames and keep the stored values.
            migrationBuilder.RenameColumn(
                name: "timestamp",
                table: "TransactionRecords",
                newName: "Timestamp");

            migrationBuilder.RenameColumn(
                name: "status",
                table: "TransactionRecords",
                newName: "Status");

            migrationBuilder.RenameColumn(
                name: "reference",
                table: "TransactionRecords",
                newName: "Reference");

            migrationBuilder.RenameColumn(
                name: "currency",
                table: "TransactionRecords",
                newName: "Currency");

            migrationBuilder.RenameColumn(
                name: "amount",
                table: "TransactionRecords",
                newName: "Amount");

            migrationBuilder.RenameColumn(
                name: "transaction_type",
                table: "TransactionRecords",
                newName: "TransactionType");

            migrationBuilder.RenameColumn(
                name: "transaction_group_id",
                table: "TransactionRecords",
                newName: "TransactionGroupId");

            migrationBuilder.RenameColumn(
                name: "old_balance",
                table: "TransactionRecords",
                newName: "OldBalance");

            migrationBuilder.RenameColumn(
                name: "new_balance",
                table: "TransactionRecords",
                newName: "NewBalance");

            migrationBuilder.RenameColumn(
                name: "last_modified_date",
                table: "TransactionRecords",
                newName: "LastModifiedDate");

            migrationBuilder.RenameColumn(
                name: "last_modified_by",
                table: "TransactionRecords",
                newName: "LastModifiedBy");

            migrationBuilder.RenameColumn(
                name: "is_deleted",
                table: "TransactionRecords",
                newName: "IsDeleted");

            migrationBuilder.RenameColumn(
                name: "initiated_by",
                table: "TransactionRecords",
                newName: "InitiatedBy");

            migrationBuilder.RenameColumn(
                name: "created_by",
                table: "TransactionRecords",
                newName: "CreatedBy");

            migrationBuilder.RenameColumn(
                name: "create_date",
                table: "TransactionRecords",
                newName: "CreateDate");

            migrationBuilder.RenameColumn(
                name: "account_type",
                table: "TransactionRecords",
                newName: "AccountType");

            migrationBuilder.RenameColumn(
                name: "account_number",
                table: "TransactionRecords",
                newName: "AccountNumber");

            migrationBuilder.RenameColumn(
                name: "account_id",
                table: "TransactionRecords",
                newName: "AccountId");

            // The record key column must be TransactionRecordId again before PK_TransactionRecords
            // is added below.
            migrationBuilder.RenameColumn(
                name: "transaction_record_id",
                table: "TransactionRecords",
                newName: "TransactionRecordId");

            // The log table's columns are renamed back next, including the foreign key column that
            // the restored foreign key will use.
            migrationBuilder.RenameColumn(
                name: "status",
                table: "TransactionRecordLogs",
                newName: "Status");

            migrationBuilder.RenameColumn(
                name: "message",
                table: "TransactionRecordLogs",
                newName: "Message");

            // TransactionRecordId in the log table is the referencing column of the original
            // foreign key, added back at the end of Down.
            migrationBuilder.RenameColumn(
                name: "transaction_record_id",
                table: "TransactionRecordLogs",
                newName: "TransactionRecordId");

            migrationBuilder.RenameColumn(
                name: "performed_by_user_id",
                table: "TransactionRecordLogs",
                newName: "PerformedByUserId");

            migrationBuilder.RenameColumn(
                name: "payload_json",
                table: "TransactionRecordLogs",
                newName: "PayloadJson");

            migrationBuilder.RenameColumn(
                name: "log_level",
                table: "TransactionRecordLogs",
                newName: "LogLevel");

            migrationBuilder.RenameColumn(
                name: "last_modified_date",
                table: "TransactionRecordLogs",
                newName: "LastModifiedDate");

            migrationBuilder.RenameColumn(
                name: "last_modified_by",
                table: "TransactionRecordLogs",
                newName: "LastModifiedBy");

            migrationBuilder.RenameColumn(
                name: "is_deleted",
                table: "TransactionRecordLogs",
                newName: "IsDeleted");

            migrationBuilder.RenameColumn(
                name: "error_code",
                table: "TransactionRecordLogs",
                newName: "ErrorCode");

            migrationBuilder.RenameColumn(
                name: "created_by",
                table: "TransactionRecordLogs",
                newName: "CreatedBy");

            migrationBuilder.RenameColumn(
                name: "create_date",
                table: "TransactionRecordLogs",
                newName: "CreateDate");

            // The log key column is renamed back, ready for PK_TransactionRecordLogs.
            migrationBuilder.RenameColumn(
                name: "transaction_record_log_id",
                table: "TransactionRecordLogs",
                newName: "TransactionRecordLogId");

            // The index keeps its contents and gets its old name back. Its table is addressed as
            // TransactionRecordLogs, because that rename has already run.
            migrationBuilder.RenameIndex(
                name: "ix_transaction_record_logs_transaction_record_id",
                table: "TransactionRecordLogs",
                newName: "IX_TransactionRecordLogs_TransactionRecordId");

            // The account tables go back to PascalCase in the same column order Up used, each
            // ending with its key column.
            migrationBuilder.RenameColumn(
                name: "status",
                table: "SavingsAccounts",
                newName: "Status");

            migrationBuilder.RenameColumn(
                name: "currency",
                table: "SavingsAccounts",
                newName: "Currency");

            migrationBuilder.RenameColumn(
                name: "balance",
                table: "SavingsAccounts",
                newName: "Balance");

            migrationBuilder.RenameColumn(
                name: "last_modified_date",
                table: "SavingsAccounts",
                newName: "LastModifiedDate");

            migrationBuilder.RenameColumn(
                name: "last_modified_by",
                table: "SavingsAccounts",
                newName: "LastModifiedBy");

            migrationBuilder.RenameColumn(
                name: "is_deleted",
                table: "SavingsAccounts",
                newName: "IsDeleted");

            migrationBuilder.RenameColumn(
                name: "created_by",
                table: "SavingsAccounts",
                newName: "CreatedBy");

            migrationBuilder.RenameColumn(
                name: "create_date",
                table: "SavingsAccounts",
                newName: "CreateDate");

            migrationBuilder.RenameColumn(
                name: "account_number",
                table: "SavingsAccounts",
                newName: "AccountNumber");

            migrationBuilder.RenameColumn(
                name: "account_name",
                table: "SavingsAccounts",
                newName: "AccountName");

            migrationBuilder.RenameColumn(
                name: "account_holder_number",
                table: "SavingsAccounts",
                newName: "AccountHolderNumber");

            // SavingsAccountId is the column PK_SavingsAccounts will be placed on.
            migrationBuilder.RenameColumn(
                name: "savings_account_id",
                table: "SavingsAccounts",
                newName: "SavingsAccountId");

            migrationBuilder.RenameColumn(
                name: "status",
                table: "MicroinsuranceAccounts",
                newName: "Status");

            migrationBuilder.RenameColumn(
                name: "currency",
                table: "MicroinsuranceAccounts",
                newName: "Currency");

            migrationBuilder.RenameColumn(
                name: "balance",
                table: "MicroinsuranceAccounts",
                newName: "Balance");

            migrationBuilder.RenameColumn(
                name: "last_modified_date",
                table: "MicroinsuranceAccounts",
                newName: "LastModifiedDate");

            migrationBuilder.RenameColumn(
                name: "last_modified_by",
                table: "MicroinsuranceAccounts",
                newName: "LastModifiedBy");

            migrationBuilder.RenameColumn(
                name: "is_deleted",
                table: "MicroinsuranceAccounts",
                newName: "IsDeleted");

            migrationBuilder.RenameColumn(
                name: "created_by",
                table: "MicroinsuranceAccounts",
                newName: "CreatedBy");

            migrationBuilder.RenameColumn(
                name: "create_date",
                table: "MicroinsuranceAccounts",
                newName: "CreateDate");

            migrationBuilder.RenameColumn(
                name: "account_number",
                table: "MicroinsuranceAccounts",
                newName: "AccountNumber");

            migrationBuilder.RenameColumn(
                name: "account_name",
                table: "MicroinsuranceAccounts",
                newName: "AccountName");

            migrationBuilder.RenameColumn(
                name: "account_holder_number",
                table: "MicroinsuranceAccounts",
                newName: "AccountHolderNumber");

            migrationBuilder.RenameColumn(
                name: "microinsurance_account_id",
                table: "MicroinsuranceAccounts",
                newName: "MicroinsuranceAccountId");

            migrationBuilder.RenameColumn(
                name: "status",
                table: "LoanLossReserveAccounts",
                newName: "Status");

            migrationBuilder.RenameColumn(
                name: "currency",
                table: "LoanLossReserveAccounts",
                newName: "Currency");

            migrationBuilder.RenameColumn(
                name: "balance",
                table: "LoanLossReserveAccounts",
                newName: "Balance");

            migrationBuilder.RenameColumn(
                name: "last_modified_date",
                table: "LoanLossReserveAccounts",
                newName: "LastModifiedDate");

            migrationBuilder.RenameColumn(
                name: "last_modified_by",
                table: "LoanLossReserveAccounts",
                newName: "LastModifiedBy");

            migrationBuilder.RenameColumn(
                name: "is_deleted",
                table: "LoanLossReserveAccounts",
                newName: "IsDeleted");

            migrationBuilder.RenameColumn(
                name: "created_by",
                table: "LoanLossReserveAccounts",
                newName: "CreatedBy");

            migrationBuilder.RenameColumn(
                name: "create_date",
                table: "LoanLossReserveAccounts",
                newName: "CreateDate");

            migrationBuilder.RenameColumn(
                name: "account_number",
                table: "LoanLossReserveAccounts",
                newName: "AccountNumber");

            migrationBuilder.RenameColumn(
                name: "account_name",
                table: "LoanLossReserveAccounts",
                newName: "AccountName");

            migrationBuilder.RenameColumn(
                name: "account_holder_number",
                table: "LoanLossReserveAccounts",
                newName: "AccountHolderNumber");

            migrationBuilder.RenameColumn(
                name: "loan_loss_reserve_account_id",
                table: "LoanLossReserveAccounts",
                newName: "LoanLossReserveAccountId");

            // LoanLateFeeAccounts gets its LoanAccountId column back, which the original foreign
            // key references by that name.
            migrationBuilder.RenameColumn(
                name: "status",
                table: "LoanLateFeeAccounts",
                newName: "Status");

            migrationBuilder.RenameColumn(
                name: "currency",
                table: "LoanLateFeeAccounts",
                newName: "Currency");

            migrationBuilder.RenameColumn(
                name: "balance",
                table: "LoanLateFeeAccounts",
                newName: "Balance");

            // The values stay the same, so the restored foreign key finds the same loan accounts
            // as before the rollback.
            migrationBuilder.RenameColumn(
                name: "loan_account_id",
                table: "LoanLateFeeAccounts",
                newName: "LoanAccountId");

            migrationBuilder.RenameColumn(
                name: "last_modified_date",
                table: "LoanLateFeeAccounts",
                newName: "LastModifiedDate");

            migrationBuilder.RenameColumn(
                name: "last_modified_by",
                table: "LoanLateFeeAccounts",
                newName: "LastModifiedBy");

            migrationBuilder.RenameColumn(
                name: "is_deleted",
                table: "LoanLateFeeAccounts",
                newName: "IsDeleted");

            migrationBuilder.RenameColumn(
                name: "created_by",
                table: "LoanLateFeeAccounts",
                newName: "CreatedBy");

            migrationBuilder.RenameColumn(
                name: "create_date",
                table: "LoanLateFeeAccounts",
                newName: "CreateDate");

            migrationBuilder.RenameColumn(
                name: "account_number",
                table: "LoanLateFeeAccounts",
                newName: "AccountNumber");

            migrationBuilder.RenameColumn(
                name: "account_name",
                table: "LoanLateFeeAccounts",
                newName: "AccountName");

            migrationBuilder.RenameColumn(
                name: "account_holder_number",
                table: "LoanLateFeeAccounts",
                newName: "AccountHolderNumber");

            migrationBuilder.RenameColumn(
                name: "loan_late_fee_account_id",
                table: "LoanLateFeeAccounts",
                newName: "LoanLateFeeAccountId");

            // The unique index on the loan account column keeps its uniqueness under its old name.
            migrationBuilder.RenameIndex(
                name: "ix_loan_late_fee_accounts_loan_account_id",
                table: "LoanLateFeeAccounts",
                newName: "IX_LoanLateFeeAccounts_LoanAccountId");

            migrationBuilder.RenameColumn(
                name: "status",
                table: "LoanAccounts",
                newName: "Status");

            migrationBuilder.RenameColumn(
                name: "currency",
                table: "LoanAccounts",
                newName: "Currency");

            migrationBuilder.RenameColumn(
                name: "balance",
                table: "LoanAccounts",
                newName: "Balance");

            migrationBuilder.RenameColumn(
                name: "last_modified_date",
                table: "LoanAccounts",
                newName: "LastModifiedDate");

            migrationBuilder.RenameColumn(
                name: "last_modified_by",
                table: "LoanAccounts",
                newName: "LastModifiedBy");

            migrationBuilder.RenameColumn(
                name: "is_deleted",
                table: "LoanAccounts",
                newName: "IsDeleted");

            // DisbursedAmount is again present only in LoanAccounts.
            migrationBuilder.RenameColumn(
                name: "disbursed_amount",
                table: "LoanAccounts",
                newName: "DisbursedAmount");

            migrationBuilder.RenameColumn(
                name: "created_by",
                table: "LoanAccounts",
                newName: "CreatedBy");

            migrationBuilder.RenameColumn(
                name: "create_date",
                table: "LoanAccounts",
                newName: "CreateDate");

            migrationBuilder.RenameColumn(
                name: "account_number",
                table: "LoanAccounts",
                newName: "AccountNumber");

            migrationBuilder.RenameColumn(
                name: "account_name",
                table: "LoanAccounts",
                newName: "AccountName");

            migrationBuilder.RenameColumn(
                name: "account_holder_number",
                table: "LoanAccounts",
                newName: "AccountHolderNumber");

            // LoanAccountId is the key column of LoanAccounts; the restored late-fee foreign key
            // points at it.
            migrationBuilder.RenameColumn(
                name: "loan_account_id",
                table: "LoanAccounts",
                newName: "LoanAccountId");

            migrationBuilder.RenameColumn(
                name: "status",
                table: "InvestmentAccounts",
                newName: "Status");

            migrationBuilder.RenameColumn(
                name: "currency",
                table: "InvestmentAccounts",
                newName: "Currency");

            migrationBuilder.RenameColumn(
                name: "balance",
                table: "InvestmentAccounts",
                newName: "Balance");

            migrationBuilder.RenameColumn(
                name: "last_modified_date",
                table: "InvestmentAccounts",
                newName: "LastModifiedDate");

            migrationBuilder.RenameColumn(
                name: "last_modified_by",
                table: "InvestmentAccounts",
                newName: "LastModifiedBy");

            migrationBuilder.RenameColumn(
                name: "is_deleted",
                table: "InvestmentAccounts",
                newName: "IsDeleted");

            migrationBuilder.RenameColumn(
                name: "created_by",
                table: "InvestmentAccounts",
                newName: "CreatedBy");

            migrationBuilder.RenameColumn(
                name: "create_date",
                table: "InvestmentAccounts",
                newName: "CreateDate");

            migrationBuilder.RenameColumn(
                name: "account_number",
                table: "InvestmentAccounts",
                newName: "AccountNumber");

            migrationBuilder.RenameColumn(
                name: "account_name",
                table: "InvestmentAccounts",
                newName: "AccountName");

            migrationBuilder.RenameColumn(
                name: "account_holder_number",
                table: "InvestmentAccounts",
                newName: "AccountHolderNumber");

            migrationBuilder.RenameColumn(
                name: "investment_account_id",
                table: "InvestmentAccounts",
                newName: "InvestmentAccountId");

            migrationBuilder.RenameColumn(
                name: "status",
                table: "CurrentAccounts",
                newName: "Status");

            migrationBuilder.RenameColumn(
                name: "currency",
                table: "CurrentAccounts",
                newName: "Currency");

            migrationBuilder.RenameColumn(
                name: "balance",
                table: "CurrentAccounts",
                newName: "Balance");

            migrationBuilder.RenameColumn(
                name: "last_modified_date",
                table: "CurrentAccounts",
                newName: "LastModifiedDate");

            migrationBuilder.RenameColumn(
                name: "last_modified_by",
                table: "CurrentAccounts",
                newName: "LastModifiedBy");

            migrationBuilder.RenameColumn(
                name: "is_deleted",
                table: "CurrentAccounts",
                newName: "IsDeleted");

            migrationBuilder.RenameColumn(
                name: "created_by",
                table: "CurrentAccounts",
                newName: "CreatedBy");

            migrationBuilder.RenameColumn(
                name: "create_date",
                table: "CurrentAccounts",
                newName: "CreateDate");

            migrationBuilder.RenameColumn(
                name: "account_number",
                table: "CurrentAccounts",
                newName: "AccountNumber");

            migrationBuilder.RenameColumn(
                name: "account_name",
                table: "CurrentAccounts",
                newName: "AccountName");

            migrationBuilder.RenameColumn(
                name: "account_holder_number",
                table: "CurrentAccounts",
                newName: "AccountHolderNumber");

            migrationBuilder.RenameColumn(
                name: "current_account_id",
                table: "CurrentAccounts",
                newName: "CurrentAccountId");

            migrationBuilder.RenameColumn(
                name: "status",
                table: "CashAtHandAccounts",
                newName: "Status");

            migrationBuilder.RenameColumn(
                name: "currency",
                table: "CashAtHandAccounts",
                newName: "Currency");

            migrationBuilder.RenameColumn(
                name: "balance",
                table: "CashAtHandAccounts",
                newName: "Balance");

            migrationBuilder.RenameColumn(
                name: "last_modified_date",
                table: "CashAtHandAccounts",
                newName: "LastModifiedDate");

            migrationBuilder.RenameColumn(
                name: "last_modified_by",
                table: "CashAtHandAccounts",
                newName: "LastModifiedBy");

            migrationBuilder.RenameColumn(
                name: "is_deleted",
                table: "CashAtHandAccounts",
                newName: "IsDeleted");

            migrationBuilder.RenameColumn(
                name: "created_by",
                table: "CashAtHandAccounts",
                newName: "CreatedBy");

            migrationBuilder.RenameColumn(
                name: "create_date",
                table: "CashAtHandAccounts",
                newName: "CreateDate");

            migrationBuilder.RenameColumn(
                name: "account_number",
                table: "CashAtHandAccounts",
                newName: "AccountNumber");

            migrationBuilder.RenameColumn(
                name: "account_name",
                table: "CashAtHandAccounts",
                newName: "AccountName");

            migrationBuilder.RenameColumn(
                name: "account_holder_number",
                table: "CashAtHandAccounts",
                newName: "AccountHolderNumber");

            migrationBuilder.RenameColumn(
                name: "cash_at_hand_account_id",
                table: "CashAtHandAccounts",
                newName: "CashAtHandAccountId");

            migrationBuilder.RenameColumn(
                name: "status",
                table: "CashAtBankAccounts",
                newName: "Status");

            migrationBuilder.RenameColumn(
                name: "currency",
                table: "CashAtBankAccounts",
                newName: "Currency");

            migrationBuilder.RenameColumn(
                name: "balance",
                table: "CashAtBankAccounts",
                newName: "Balance");

            migrationBuilder.RenameColumn(
                name: "last_modified_date",
                table: "CashAtBankAccounts",
                newName: "LastModifiedDate");

            migrationBuilder.RenameColumn(
                name: "last_modified_by",
                table: "CashAtBankAccounts",
                newName: "LastModifiedBy");

            migrationBuilder.RenameColumn(
                name: "is_deleted",
                table: "CashAtBankAccounts",
                newName: "IsDeleted");

            migrationBuilder.RenameColumn(
                name: "created_by",
                table: "CashAtBankAccounts",
                newName: "CreatedBy");

            migrationBuilder.RenameColumn(
                name: "create_date",
                table: "CashAtBankAccounts",
                newName: "CreateDate");

            migrationBuilder.RenameColumn(
                name: "account_number",
                table: "CashAtBankAccounts",
                newName: "AccountNumber");

            migrationBuilder.RenameColumn(
                name: "account_name",
                table: "CashAtBankAccounts",
                newName: "AccountName");

            migrationBuilder.RenameColumn(
                name: "account_holder_number",
                table: "CashAtBankAccounts",
                newName: "AccountHolderNumber");

            migrationBuilder.RenameColumn(
                name: "cash_at_bank_account_id",
                table: "CashAtBankAccounts",
                newName: "CashAtBankAccountId");

            // AccountHolderToAccounts gets its audit and account columns back before its key
            // column.
            migrationBuilder.RenameColumn(
                name: "last_modified_date",
                table: "AccountHolderToAccounts",
                newName: "LastModifiedDate");

            migrationBuilder.RenameColumn(
                name: "last_modified_by",
                table: "AccountHolderToAccounts",
                newName: "LastModifiedBy");

            migrationBuilder.RenameColumn(
                name: "is_deleted",
                table: "AccountHolderToAccounts",
                newName: "IsDeleted");

            migrationBuilder.RenameColumn(
                name: "created_by",
                table: "AccountHolderToAccounts",
                newName: "CreatedBy");

            migrationBuilder.RenameColumn(
                name: "create_date",
                table: "AccountHolderToAccounts",
                newName: "CreateDate");

            migrationBuilder.RenameColumn(
                name: "account_type",
                table: "AccountHolderToAccounts",
                newName: "AccountType");

            migrationBuilder.RenameColumn(
                name: "account_number",
                table: "AccountHolderToAccounts",
                newName: "AccountNumber");

            migrationBuilder.RenameColumn(
                name: "account_id",
                table: "AccountHolderToAccounts",
                newName: "AccountId");

            migrationBuilder.RenameColumn(
                name: "account_holder_number",
                table: "AccountHolderToAccounts",
                newName: "AccountHolderNumber");

            // This is the last column rename of Down. Every key column now has the name its
            // restored PK_ constraint expects.
            migrationBuilder.RenameColumn(
                name: "account_holder_to_account_id",
                table: "AccountHolderToAccounts",
                newName: "AccountHolderToAccountId");

            // This marks both extension annotations as removed, the reverse of the AlterDatabase
            // call in Up. It runs after the ledger tables, whose id defaults called
            // uuid_generate_v4(), are already gone.
            migrationBuilder.AlterDatabase()
                .OldAnnotation("Npgsql:PostgresExtension:timescaledb", ",,")
                .OldAnnotation("Npgsql:PostgresExtension:uuid-ossp", ",,");

            // The original primary keys come back on the PascalCase id columns. Each AddPrimaryKey
            // relies on the column rename above having already run.
            migrationBuilder.AddPrimaryKey(
                name: "PK_TransactionRecords",
                table: "TransactionRecords",
                column: "TransactionRecordId");

            migrationBuilder.AddPrimaryKey(
                name: "PK_TransactionRecordLogs",
                table: "TransactionRecordLogs",
                column: "TransactionRecordLogId");

            migrationBuilder.AddPrimaryKey(
                name: "PK_SavingsAccounts",
                table: "SavingsAccounts",
                column: "SavingsAccountId");

            migrationBuilder.AddPrimaryKey(
                name: "PK_MicroinsuranceAccounts",
                table: "MicroinsuranceAccounts",
                column: "MicroinsuranceAccountId");

            migrationBuilder.AddPrimaryKey(
                name: "PK_LoanLossReserveAccounts",
                table: "LoanLossReserveAccounts",
                column: "LoanLossReserveAccountId");

            migrationBuilder.AddPrimaryKey(
                name: "PK_LoanLateFeeAccounts",
                table: "LoanLateFeeAccounts",
                column: "LoanLateFeeAccountId");

            // PK_LoanAccounts must exist before the late-fee foreign key below can reference it.
            migrationBuilder.AddPrimaryKey(
                name: "PK_LoanAccounts",
                table: "LoanAccounts",
                column: "LoanAccountId");

            migrationBuilder.AddPrimaryKey(
                name: "PK_InvestmentAccounts",
                table: "InvestmentAccounts",
                column: "InvestmentAccountId");

            migrationBuilder.AddPrimaryKey(
                name: "PK_CurrentAccounts",
                table: "CurrentAccounts",
                column: "CurrentAccountId");

            migrationBuilder.AddPrimaryKey(
                name: "PK_CashAtHandAccounts",
                table: "CashAtHandAccounts",
                column: "CashAtHandAccountId");

            migrationBuilder.AddPrimaryKey(
                name: "PK_CashAtBankAccounts",
                table: "CashAtBankAccounts",
                column: "CashAtBankAccountId");

            // This is the last restored key. Every table is back to its name and key from before
            // Up.
            migrationBuilder.AddPrimaryKey(
                name: "PK_AccountHolderToAccounts",
                table: "AccountHolderToAccounts",
                column: "AccountHolderToAccountId");

            // The original late-fee foreign key returns with cascade delete. PostgreSQL checks
            // every late-fee row against LoanAccounts again while adding it.
            migrationBuilder.AddForeignKey(
                name: "FK_LoanLateFeeAccounts_LoanAccounts_LoanAccountId",
                table: "LoanLateFeeAccounts",
                column: "LoanAccountId",
                principalTable: "LoanAccounts",
                principalColumn: "LoanAccountId",
                onDelete: ReferentialAction.Cascade);

            // The original name of this foreign key is exactly 63 characters (3 + 21 + 1 + 18 + 1
            // + 19), so it fits PostgreSQL's limit without shortening, unlike the snake_case name
            // Up uses.
            migrationBuilder.AddForeignKey(
                name: "FK_TransactionRecordLogs_TransactionRecords_TransactionRecordId",
                table: "TransactionRecordLogs",
                column: "TransactionRecordId",
                principalTable: "TransactionRecords",
                principalColumn: "TransactionRecordId",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
