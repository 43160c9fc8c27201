/*
 * Contract for the pair of token flags, each a plain bool.
 */
namespace PRIVETEC.Shared.Merchant.Lightbox;

public interface ITokenRequest {
    bool GetToken { get; set; }
    bool AddToken { get; set; }
}
