namespace PRIVETEC.Shared.Client.Store;

/// <summary>
/// Marker for the shared client store assembly: hosts take its assembly to have Fluxor scan the
/// features, reducers and effects held here.
/// </summary>
public interface ISharedClientStoreMarker
{
}
