/*
 * Reacts to ApplyDatabaseMigrationsEto events by migrating the NoticeServiceDbContext schema for
 * one tenant, using the shared EF Core migration handler base for the work and for failure
 * reporting.
 */
using System;
using IxvoLio.NoticeService.EntityFrameworkCore;
using System.Threading.Tasks;
using IxvoLio.Shared.Hosting.Microservices.DbMigrations.EfCore;
using Volo.Abp.Data;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Uow;

namespace IxvoLio.NoticeService.DbMigrations;

public class IdentityServiceDatabaseMigrationEventHandler : DatabaseEfCoreMigrationEventHandler<NoticeServiceDbContext>,
    IDistributedEventHandler<ApplyDatabaseMigrationsEto>
{
    public IdentityServiceDatabaseMigrationEventHandler(
        ICurrentTenant currentTenant,
        IUnitOfWorkManager unitOfWorkManager,
        ITenantStore tenantStore,
        IDistributedEventBus distributedEventBus)
        : base(
            currentTenant,
            unitOfWorkManager,
            tenantStore,
            distributedEventBus,
            "NoticeService")
    {
    }

    public async Task HandleEventAsync(ApplyDatabaseMigrationsEto eventData)
    {
        // The comparison is an exact, case-sensitive string match, so only events naming this
        // database go on to migration.
        if (eventData.DatabaseName != DatabaseName)
        {
            return;
        }

        try
        {
            // The event's TenantId goes straight to the base migration method.
            await MigrateDatabaseSchemaAsync(eventData.TenantId).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // Any migration exception is handed, with the original event, to the base error
            // handler, so it does not reach the event bus unless that call throws.
            await HandleErrorOnApplyDatabaseMigrationAsync(eventData, ex).ConfigureAwait(false);
        }
    }
}
