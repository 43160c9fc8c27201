using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase;
using PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase.Actions;
using PRIVETEC.Shared.Models.Account;
using Xunit;

namespace PRIVETEC.Tests.SharedClientStore;

public class BusinessUserStoreTests
{
    // The store as the client's Program joins it: one AddFluxor scanning the store's assembly.
    private static async Task<IServiceProvider> StartStore()
    {
        var services = new ServiceCollection();
        services.AddFluxor(o => o.ScanAssemblies(typeof(ISharedClientStoreMarker).Assembly));
        var provider = services.BuildServiceProvider();
        await provider.GetRequiredService<IStore>().InitializeAsync();
        return provider;
    }

    [Fact]
    public async Task Updating_a_business_user_replaces_it_in_the_list_and_refreshes_only_a_matching_selection()
    {
        var provider = await StartStore();
        var dispatcher = provider.GetRequiredService<IDispatcher>();
        var state = provider.GetRequiredService<IState<BusinessUserState>>();
        var ann = new BusinessUserModel { Id = "1", FirstName = "Ann" };
        var bob = new BusinessUserModel { Id = "2", FirstName = "Bob" };

        dispatcher.Dispatch(new UpdateBusinessUsersAction(new List<BusinessUserModel> { ann, bob }));
        dispatcher.Dispatch(new SelectBusinessUserAction(ann));
        var annRenamed = new BusinessUserModel { Id = "1", FirstName = "Anna" };
        dispatcher.Dispatch(new UpdateBusinessUserAction(annRenamed));
        Assert.Same(annRenamed, state.Value.SelectedBusinessUser);

        var bobRenamed = new BusinessUserModel { Id = "2", FirstName = "Robert" };
        dispatcher.Dispatch(new UpdateBusinessUserAction(bobRenamed));

        Assert.Equal(new[] { "Anna", "Robert" }, state.Value.BusinessUsers.Select(u => u.FirstName));
        Assert.Same(annRenamed, state.Value.SelectedBusinessUser);
    }
}
