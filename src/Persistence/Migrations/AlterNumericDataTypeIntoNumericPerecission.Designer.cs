using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using PgsqlRepositories.Persistence.DbContexts;

#nullable disable

namespace PgsqlRepositories.Persistence.Migrations;
[DbContext(typeof(PgsqlDbContext))]
[Migration("20260505112608_AlterNumericDataTypeIntoNumericPerecission")]
public partial class AlterNumericDataTypeIntoNumericPerecission : Migration { }
