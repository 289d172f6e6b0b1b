/*
 * Binds the shared pending EF Core migrations checker to NoticeServiceDbContext, passing through
 * its unit-of-work, service provider, tenant and distributed event bus dependencies.
 */
using System;
using IxvoLio.NoticeService.EntityFrameworkCore;
using IxvoLio.Shared.Hosting.Microservices.DbMigrations.EfCore;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Uow;

namespace IxvoLio.NoticeService.DbMigrations;

public class IdentityServiceDatabaseMigrationChecker : PendingEfCoreMigrationsChecker<NoticeServiceDbContext>
{
    public IdentityServiceDatabaseMigrationChecker(
        IUnitOfWorkManager unitOfWorkManager,
        IServiceProvider serviceProvider,
        ICurrentTenant currentTenant,
        IDistributedEventBus distributedEventBus)
        : base(
            unitOfWorkManager,
            serviceProvider,
            currentTenant,
            distributedEventBus,
            "NoticeService")
    {
    }
}
