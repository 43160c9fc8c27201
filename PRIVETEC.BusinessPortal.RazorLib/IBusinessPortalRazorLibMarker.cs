namespace PRIVETEC.BusinessPortal.RazorLib;

/// <summary>
/// Marks this assembly, so the client's router can add the pages it holds by
/// typeof(IBusinessPortalRazorLibMarker).Assembly.
/// </summary>
public interface IBusinessPortalRazorLibMarker
{
}
