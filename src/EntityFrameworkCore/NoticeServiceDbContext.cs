/*
 * Defines an EF Core context with no entity sets and binds one migration to it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace IxvoLio.NoticeService.EntityFrameworkCore;

public class NoticeServiceDbContext(DbContextOptions<NoticeServiceDbContext> options) : DbContext(options);

[DbContext(typeof(NoticeServiceDbContext))]
[Migration("20260801000000_Initial")]
public class Initial : Migration
{
    /// <summary>
    /// With an empty Up, applying this migration only records its id in EF Core's migration
    /// history.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder) { }
}
