namespace PgsqlRepositories.Extensions;

using Microsoft.EntityFrameworkCore.Migrations;

public static class PgsqlPublicationMigrationBuilderExtensions
{
    public static void CreatePublication(this MigrationBuilder migrationBuilder, string name)
    {
        string sql = $@"
				DO $$
				DECLARE
					publicationName text := '{EscapeLiteral(name)}';
				BEGIN
					IF NOT EXISTS (
						SELECT 1 FROM pg_publication WHERE pubname = publicationName
					) THEN
						EXECUTE format('CREATE PUBLICATION %I', publicationName);
					END IF;
				END $$;
			";

        migrationBuilder.Sql(sql);
    }

    public static void AddTablesToPublication(this MigrationBuilder migrationBuilder, string publicationName, params string[] tables)
    {
        // Duplicates are removed and each name becomes a quoted literal, e.g. ["a","b","a"] gives
        // 'a', 'b'.
        string quotedTableList = string.Join(", ", tables.Distinct().Select(t => $"'{EscapeLiteral(t)}'"));

        string sql = $@"
				DO $$
				DECLARE
					tbl text;
					tables text[] := ARRAY[{quotedTableList}];
					publicationName text := '{EscapeLiteral(publicationName)}';
				BEGIN
					FOREACH tbl IN ARRAY tables LOOP
						IF EXISTS (SELECT 1 FROM pg_publication WHERE pubname = publicationName)
						   AND NOT EXISTS (
							   SELECT 1 
							   FROM pg_publication_tables
							   WHERE pubname = publicationName AND tablename = tbl
						   ) THEN
							EXECUTE format('ALTER PUBLICATION %I ADD TABLE %I', publicationName, tbl);
						END IF;
					END LOOP;
				END $$;
			";

        migrationBuilder.Sql(sql);
    }

    public static void DropPublication(this MigrationBuilder migrationBuilder, string name)
    {
        string sql = $@"
				DROP PUBLICATION IF EXISTS ""{EscapeIdentifier(name)}"";
			";

        migrationBuilder.Sql(sql);
    }

    public static void DropTablesFromPublication(this MigrationBuilder migrationBuilder, string publicationName, params string[] tables)
    {
        string quotedTableList = string.Join(", ", tables.Distinct().Select(t => $"'{EscapeLiteral(t)}'"));

        string sql = $@"
				DO $$
				DECLARE
					tbl text;
					tables text[] := ARRAY[{quotedTableList}];
					publicationName text := '{EscapeLiteral(publicationName)}';
				BEGIN
					FOREACH tbl IN ARRAY tables LOOP
						IF EXISTS (
							SELECT 1 FROM pg_publication WHERE pubname = publicationName
						) AND EXISTS (
							SELECT 1 FROM pg_publication_tables
							WHERE pubname = publicationName AND tablename = tbl
						) THEN
							EXECUTE format('ALTER PUBLICATION %I DROP TABLE %I', publicationName, tbl);
						END IF;
					END LOOP;
				END $$;
			";

        migrationBuilder.Sql(sql);
    }

    /// <summary>
    /// Doubles single quotes so the value stays inside one SQL string literal; null gives null,
    /// which interpolates as empty.
    /// </summary>
    private static string? EscapeLiteral(string? value)
    {
        return value?.Replace("'", "''");
    }

    private static string? EscapeIdentifier(string? value)
    {
        return value?.Replace("\"", "\"\"");
    }
}
