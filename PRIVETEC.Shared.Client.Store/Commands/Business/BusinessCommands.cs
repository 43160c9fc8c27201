/*
 * Calls IBusinessService to add and update businesses and reports each HttpResult through
 * ShowResult. On success it can push the returned BusinessModel into the Fluxor BusinessState
 * through dispatched actions. Passing updateState false leaves the store alone, and the result is
 * returned either way.
 */
using Fluxor;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Business;
using PRIVETEC.Shared.Client.Business;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase.Actions;

namespace PRIVETEC.Shared.Client.Store.Commands.Business;
public class BusinessCommands
{
	private readonly IState<BusinessState> _businessState;
	private readonly IDispatcher _dispatcher;
	private readonly ISnackbarErrorHandler _snackbarErrorHandler;
	private readonly IBusinessService _businessService;

	public BusinessCommands(IState<BusinessState> businessState, IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, IBusinessService businessService)
	{
		_businessState = businessState;
		_dispatcher = dispatcher;
		_snackbarErrorHandler = snackbarErrorHandler;
		_businessService = businessService;
	}

	public async Task<HttpResult<PRIVETEC.Shared.Models.General.BusinessModel>> Add(AddBusinessRequest request, bool showSuccess = true, bool updateState = true)
	{
		var x = await _businessService.Add(request);
		_snackbarErrorHandler.ShowResult(x, "Business Added", showSuccess);

		// The & operator on two bools evaluates both sides but gives the same result as &&.
		if(x.Succeeded & updateState)
		{
			// Changes the list held by the current state in place and then passes it to the
			// action. If Businesses is null, ?. skips the Add and null is dispatched. x.Data!
			// relies on a successful result carrying data.
			_businessState.Value.Businesses?.Add(x.Data!);
			_dispatcher.Dispatch(new UpdateBusinessesAction(_businessState.Value.Businesses));
		}

		return x;
	}

	public async Task<HttpResult<PRIVETEC.Shared.Models.General.BusinessModel>> Update(UpdateBusinessRequest request, bool showSuccess = true, bool updateState = true)
	{
		var x = await _businessService.Update(request);
		_snackbarErrorHandler.ShowResult(x, "Business Updated", showSuccess);

		if(x.Succeeded & updateState)
		{
			_dispatcher.Dispatch(new UpdateBusinessAction(x.Data!));
		}

		return x;
	}

	/// <summary>
	/// Defaults showSuccess to false and reuses the "Business Updated" text. On success it
	/// dispatches the same UpdateBusinessAction as Update.
	/// </summary>
	public async Task<HttpResult<PRIVETEC.Shared.Models.General.BusinessModel>> UpdatePayrollStep(UpdatePayrollStepRequest request, bool showSuccess = false, bool updateState = true)
	{
		var x = await _businessService.UpdatePayrollStep(request);
		_snackbarErrorHandler.ShowResult(x, "Business Updated", showSuccess);

		if(x.Succeeded & updateState)
		{
			_dispatcher.Dispatch(new UpdateBusinessAction(x.Data!));
		}

		return x;
	}
}
