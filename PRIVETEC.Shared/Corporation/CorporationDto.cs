namespace PRIVETEC.Shared.Corporation;

/// <summary>
/// A corporation as the Corporation API sends and receives it. The client state finds a
/// corporation by its PublicId.
/// </summary>
public class CorporationDto
{
    public Guid? PublicId { get; set; }
}
