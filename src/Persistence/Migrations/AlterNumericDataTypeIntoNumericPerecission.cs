/*
 * Defines private helpers for a migration that create and drop two TimescaleDB continuous
 * aggregates over transaction_analytical_records. Each aggregate sums amount per
 * account_owner_number per one-day bucket. The recovery and disbursement pairs differ only in
 * their object names, the summed column alias and the transaction_type filter. Each create helper
 * queues one SQL batch that builds the view empty, switches it to materialized-only reads and adds
 * two indexes. Each drop helper removes the indexes and then the view, all through
 * MigrationBuilder.Sql.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace PgsqlRepositories.Persistence.Migrations
{
    public partial class AlterNumericDataTypeIntoNumericPerecission : Migration
    {
		private static void CreateDailyLoanRecoveryView(MigrationBuilder migrationBuilder)
		{
			// WITH NO DATA leaves the aggregate empty at creation, so rows appear only after a
			// refresh; this one keeps account_type 1 and transaction_type 1.
			var createContinuousAggregate =
				@"
                CREATE MATERIALIZED VIEW daily_loan_recovery_views
                WITH (timescaledb.continuous) AS
                SELECT
                    time_bucket('1 day', create_date) AS day,
                    account_owner_number,
                    SUM(amount) AS total_recovered_amount
                FROM transaction_analytical_records
                WHERE account_type = 1 AND transaction_type = 1
                GROUP BY day, account_owner_number
                WITH NO DATA;";

			// With materialized_only set, queries read only refreshed buckets and do not add in
			// recent raw rows.
			var forceMaterializedOnly =
				@"
                ALTER MATERIALIZED VIEW daily_loan_recovery_views
                SET (timescaledb.materialized_only = TRUE);";

			var createAdditionalIndexes =
				@"
                CREATE INDEX idx_daily_loan_recovery_view_day ON daily_loan_recovery_views (day);
                CREATE INDEX idx_daily_loan_recovery_view_owner_day ON daily_loan_recovery_views (account_owner_number, day);";

			// Each string ends in a semicolon, so plain concatenation yields separate statements
			// in one batch; suppressTransaction false keeps it inside the migration transaction.
			migrationBuilder.Sql(
				createContinuousAggregate + forceMaterializedOnly + createAdditionalIndexes,
				suppressTransaction: false);
		}

		private static void CreateDailyLoanDisbursementView(MigrationBuilder migrationBuilder)
		{
			// Same shape as the recovery view, but it selects transaction_type 2 and names the sum
			// total_disbursed_amount.
			var createContinuousAggregate =
				@"

				CREATE MATERIALIZED VIEW daily_loan_disbursement_views
                WITH (timescaledb.continuous) AS
                SELECT
                    time_bucket('1 day', create_date) AS day,
                    account_owner_number,
                    SUM(amount) AS total_disbursed_amount
                FROM transaction_analytical_records
                WHERE account_type = 1 AND transaction_type = 2
                GROUP BY day, account_owner_number
                WITH NO DATA;";

			var forceMaterializedOnly =
				@"
                ALTER MATERIALIZED VIEW daily_loan_disbursement_views
                SET (timescaledb.materialized_only = TRUE);";

			var createAdditionalIndexes =
				@"
                CREATE INDEX idx_daily_loan_disbursement_view_day ON daily_loan_disbursement_views (day);
                CREATE INDEX idx_daily_loan_disbursement_view_owner_day ON daily_loan_disbursement_views (account_owner_number, day);";

			migrationBuilder.Sql(
				createContinuousAggregate + forceMaterializedOnly + createAdditionalIndexes,
				suppressTransaction: false);
		}

		private static void DropDailyLoanRecoveryView(MigrationBuilder migrationBuilder)
		{
			var dropIndexes =
				@"
                DROP INDEX IF EXISTS idx_daily_loan_recovery_view_day;
                DROP INDEX IF EXISTS idx_daily_loan_recovery_view_owner_day;";

			// IF EXISTS keeps the batch from failing when the view is already gone, and CASCADE
			// also drops objects that depend on it.
			var dropAggregate =
				@"
                DROP MATERIALIZED VIEW IF EXISTS daily_loan_recovery_views CASCADE;";

			migrationBuilder.Sql(dropIndexes + dropAggregate, suppressTransaction: false);
		}

		private static void DropDailyLoanDisbursementView(MigrationBuilder migrationBuilder)
		{
			var dropIndexes =
				@"
				DROP INDEX IF EXISTS idx_daily_loan_disbursement_view_day;
                DROP INDEX IF EXISTS idx_daily_loan_disbursement_view_owner_day;";

			var dropAggregate =
				@"
                DROP MATERIALIZED VIEW IF EXISTS daily_loan_disbursement_views CASCADE;";

			migrationBuilder.Sql(dropIndexes + dropAggregate, suppressTransaction: false);
		}
	}
}
