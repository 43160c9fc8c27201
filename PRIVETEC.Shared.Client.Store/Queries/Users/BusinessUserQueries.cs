/*
 * Loads business users through IBusinessUserService. Every call reports its outcome through the
 * snackbar handler and returns the service result unchanged. On success with updateState true, the
 * users are also dispatched into the store. Get looks up one user by string id, while GetAll lists
 * the users of a business.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase.Actions;
using PRIVETEC.Shared.Client.Users;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Account;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Users;

public class BusinessUserQueries(IState<BusinessState> businessState
   , IDispatcher dispatcher
   , ISnackbarErrorHandler snackbarErrorHandler
   , IBusinessUserService businessUserService)
{
   private readonly IState<BusinessState> _businessState = businessState;
   private readonly IDispatcher _dispatcher = dispatcher;
   private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
   private readonly IBusinessUserService _businessUserService = businessUserService;

   public async Task<HttpResult<BusinessUserModel>> Get(string businessUserId, bool showSuccess = false,
      bool updateState = true)
   {
      HttpResult<BusinessUserModel> result = await _businessUserService.Get(businessUserId);

      _snackbarErrorHandler.ShowResult(result, "Business User fetched", showSuccess);
      if (result.Succeeded & updateState)
      {
         // Data is asserted non-null because this dispatch runs only after a successful call.
         _dispatcher.Dispatch(new UpdateBusinessUserAction(result.Data!));
      }

      return result;
   }

   public async Task<HttpResult<List<BusinessUserModel>>> GetAll(Guid? businessPId = default, bool showSuccess = false,
      bool updateState = true)
   {
      // A businessPId passed by the caller takes priority. The selected business is used only when
      // the caller passes none, and with nothing selected the service is called with null.
      businessPId ??= _businessState.Value.SelectedBusiness?.PublicId;
      var result = await _businessUserService.GetAll(businessPId);

      _snackbarErrorHandler.ShowResult(result, "Business Users fetched", showSuccess);

      if (result.Succeeded & updateState)
      {
         _dispatcher.Dispatch(new UpdateBusinessUsersAction(result.Data!));
      }

      return result;
   }
}
