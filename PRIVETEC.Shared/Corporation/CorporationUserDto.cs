namespace PRIVETEC.Shared.Corporation;

/// <summary>
/// A user of a corporation as the CorporationUser API sends and receives it. Users are addressed
/// by their string Id.
/// </summary>
public class CorporationUserDto
{
    public string Id { get; set; }
}
