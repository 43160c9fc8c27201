/*
 * Sends partner user adds, updates and deletes to the partner user service, reports each outcome
 * through the snackbar handler, and on success with updateState set keeps the Fluxor store in
 * step. Add appends the returned user to the list in the current state and dispatches that list.
 * Update dispatches the returned user, and Delete dispatches the id it was given. Every method
 * returns the service's HttpResult so callers can react to failures.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.Users.PartnerUserCase;
using PRIVETEC.Shared.Client.Store.Store.Users.PartnerUserCase.Actions;
using Fluxor;
using PRIVETEC.Shared.Client.Users;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Partner;

namespace PRIVETEC.Shared.Client.Store.Commands.Users
{
    public class PartnerUserCommands(
        IState<PartnerUserState> partnerUserState,
        IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler,
        IPartnerUserService partnerUserService)
    {
        /// <summary>
        /// Read through Value at call time; Add mutates the list found there.
        /// </summary>
        private readonly IState<PartnerUserState> _partnerUserState = partnerUserState;
        private readonly IDispatcher _dispatcher = dispatcher;
        private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
        private readonly IPartnerUserService _partnerUserService = partnerUserService;
        
        public async Task<HttpResult<PartnerUserDto>> Add(PartnerUserDto user, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<PartnerUserDto> result = await _partnerUserService.Add(user);
            
            // Handle result and show message if any
            _snackbarErrorHandler.ShowResult(result, "Partner User added", showSuccess);
            
            if (result.Succeeded && updateState)
            {
                // Add the user without refetching
                _partnerUserState.Value.PartnerUsers?.Add(result.Data!);
                
                // Dispatches the same list instance just appended to; when the list is null the
                // null-conditional above has skipped the append.
                _dispatcher.Dispatch(new UpdatePartnerUsersAction(_partnerUserState.Value.PartnerUsers!));
            }
            
            return result;
        }
        
        public async Task<HttpResult<PartnerUserDto>> Update(PartnerUserDto user, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<PartnerUserDto> result = await _partnerUserService.Update(user);
            
            // Handle result and show message if any
            _snackbarErrorHandler.ShowResult(result, "Partner User updated", showSuccess);
            
            if (result.Succeeded && updateState)
            {
                _dispatcher.Dispatch(new UpdatePartnerUserAction(result.Data!));
            }
            
            return result;
        }
        
        /// <summary>
        /// Unlike the other methods, showSuccess defaults to false here. The result carries no
        /// data, so the store is updated from the userId argument rather than from a server
        /// response.
        /// </summary>
        public async Task<HttpResult> Delete(string userId, bool showSuccess = false, bool updateState = true)
        {
            HttpResult result = await _partnerUserService.Delete(userId);
            
            _snackbarErrorHandler.ShowResult(result, "Partner User deleted", showSuccess);

            if (result.Succeeded && updateState)
            {
                // Reached only on success, so a failed delete leaves the user in the store.
                _dispatcher.Dispatch(new DeletePartnerUserAction(userId));
            }
            
            return result;
        }
    }
}
