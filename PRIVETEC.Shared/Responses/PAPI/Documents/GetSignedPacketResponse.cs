/*
 * Holds the signed documents returned for a packet, with each document stored as a string.
 */
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Responses.PAPI.Documents;

public class GetSignedPacketResponse : EBoardingResponse
{
    public int ResponseId { get; set; }
    public SignedDocuments Documents { get; set; }

    public class SignedDocuments
    {
        /// <summary>
        /// These upper-case names are the JSON keys that System.Text.Json maps onto these
        /// properties when it serializes or deserializes.
        /// </summary>
        [JsonPropertyName("APPLICATION")]
        public string Application { get; set; }

        [JsonPropertyName("SELF_GUARANTEE")] 
        public string SelfGuarantee { get; set; }

        [JsonPropertyName("MERCHANT_AGREEMENT")]
        public string MerchantAgreement { get; set; }

        [JsonPropertyName("APPLICATION_ADDENDUM")]
        public string ApplicationAddendum { get; set; }
    }
}
