using IxvoLio.NoticeService.DbMigrations;
using IxvoLio.NoticeService.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Uow;

var builder = Host.CreateApplicationBuilder(args);
builder.Services.AddDbContext<NoticeServiceDbContext>(options => options.UseSqlite(builder.Configuration.GetConnectionString("NoticeService")))
    .AddSingleton<IUnitOfWorkManager, UnitOfWorkManager>()
    .AddSingleton<ICurrentTenant, CurrentTenant>()
    .AddSingleton<ITenantStore, TenantStore>()
    .AddSingleton<IDistributedEventBus, DistributedEventBus>()
    .AddTransient<IDistributedEventHandler<ApplyDatabaseMigrationsEto>, IdentityServiceDatabaseMigrationEventHandler>()
    .AddTransient<IdentityServiceDatabaseMigrationChecker>();

// The host is built but never run, so no hosted services start.
await builder.Build().Services.GetRequiredService<IdentityServiceDatabaseMigrationChecker>().CheckAndApplyDatabaseMigrationsAsync();
