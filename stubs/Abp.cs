// Stand-in for ABP's Data, EventBus, MultiTenancy and Uow packages, which no registry here serves.

namespace Volo.Abp.Data
{
    public class ApplyDatabaseMigrationsEto
    {
        public Guid? TenantId { get; set; }
        public string DatabaseName { get; set; }
    }
}

namespace Volo.Abp.EventBus.Distributed
{
    public interface IDistributedEventHandler<TEvent>
    {
        Task HandleEventAsync(TEvent eventData);
    }

    public interface IDistributedEventBus
    {
        Task PublishAsync<TEvent>(TEvent eventData);
    }

    public class DistributedEventBus(IServiceProvider serviceProvider) : IDistributedEventBus
    {
        public async Task PublishAsync<TEvent>(TEvent eventData)
        {
            foreach (var handler in serviceProvider.GetServices<IDistributedEventHandler<TEvent>>())
            {
                await handler.HandleEventAsync(eventData);
            }
        }
    }
}

namespace Volo.Abp.MultiTenancy
{
    public interface ICurrentTenant;
    public class CurrentTenant : ICurrentTenant;
    public interface ITenantStore;
    public class TenantStore : ITenantStore;
}

namespace Volo.Abp.Uow
{
    public interface IUnitOfWorkManager
    {
        IServiceScope Begin();
    }

    public class UnitOfWorkManager(IServiceScopeFactory scopeFactory) : IUnitOfWorkManager
    {
        /// <summary>
        /// Begin here only creates a DI scope, with no transaction or completion, unlike ABP, whose
        /// Begin returns an IUnitOfWork with its own transaction.
        /// </summary>
        public IServiceScope Begin() => scopeFactory.CreateScope();
    }
}
