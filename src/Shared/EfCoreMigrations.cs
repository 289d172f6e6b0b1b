/*
 * Gives each service database a checker and a handler base that split migration into two steps.
 * The checker only detects pending migrations and publishes an ApplyDatabaseMigrationsEto naming
 * its database. A handler then migrates in a fresh unit-of-work scope and reports whether anything
 * ran. Each step resolves TDbContext from its own scope, because the context is scoped.
 */
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Uow;

namespace IxvoLio.Shared.Hosting.Microservices.DbMigrations.EfCore;

public abstract class PendingEfCoreMigrationsChecker<TDbContext>(
    IUnitOfWorkManager unitOfWorkManager,
    IServiceProvider serviceProvider,
    ICurrentTenant currentTenant,
    IDistributedEventBus distributedEventBus,
    string databaseName)
    where TDbContext : DbContext
{
    public async Task CheckAndApplyDatabaseMigrationsAsync()
    {
        using var unitOfWork = unitOfWorkManager.Begin();
        var database = unitOfWork.ServiceProvider.GetRequiredService<TDbContext>().Database;
        // Pending means a migration in the assembly whose id is missing from the database's
        // history table, so a new database reports Initial as pending.
        if ((await database.GetPendingMigrationsAsync()).Any())
        {
            // TenantId stays null here; the handler's schema step ignores it anyway.
            await distributedEventBus.PublishAsync(new ApplyDatabaseMigrationsEto { DatabaseName = databaseName });
        }
    }
}

public abstract class DatabaseEfCoreMigrationEventHandler<TDbContext>(
    ICurrentTenant currentTenant,
    IUnitOfWorkManager unitOfWorkManager,
    ITenantStore tenantStore,
    IDistributedEventBus distributedEventBus,
    string databaseName)
    where TDbContext : DbContext
{
    protected string DatabaseName => databaseName;

    /// <summary>
    /// Returns false when nothing is pending, and true only after MigrateAsync has run.
    /// </summary>
    protected async Task<bool> MigrateDatabaseSchemaAsync(Guid? tenantId)
    {
        // Tenants share one database: tenantId selects none.
        using var unitOfWork = unitOfWorkManager.Begin();
        var database = unitOfWork.ServiceProvider.GetRequiredService<TDbContext>().Database;
        if (!(await database.GetPendingMigrationsAsync()).Any())
        {
            return false;
        }

        // Applies every pending migration in id order, creating the database and its history table
        // if they are missing.
        await database.MigrateAsync();
        return true;
    }

    /// <summary>
    /// Writes the failure to standard error and does not rethrow; a null TenantId prints as empty
    /// text.
    /// </summary>
    protected Task HandleErrorOnApplyDatabaseMigrationAsync(ApplyDatabaseMigrationsEto eventData, Exception exception) =>
        Console.Error.WriteLineAsync($"Migrating {DatabaseName} of tenant {eventData.TenantId} failed: {exception.Message}");
}
