/*
 * Wraps a merchant application packet with an id, status and creation time, and keeps the packet's
 * business address in Address.
 */
using PRIVETEC.Shared.DTOs.PAPI;
using PRIVETEC.Shared.Enums;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Models.Merchant;

public class MerchantApplication
{
    public MerchantApplication()
    {
        Init();
    }
    public MerchantApplication(DocumentPacketData packet)
    {
        Init();
        DocumentPacketData = packet;
        // Re-reads the business address after the default packet from Init is replaced, and a null
        // packet throws at this read.
        Address = DocumentPacketData.ScarecrowApplication.BusinessInfo.BusinessAddress;
    }

    private void Init()
    {
        Id = Guid.NewGuid();
        DocumentPacketData = new DocumentPacketData();
        Address = DocumentPacketData.ScarecrowApplication.BusinessInfo.BusinessAddress;
    }

    public Guid Id { get; set; }

    [Required]
    public PapiAddress Address { get; set; }

    [Required]
    public DocumentPacketData DocumentPacketData { get; set; }

    public MerchantApplicationStatus Status { get; set; }

    public DateTime DateCreatedUTC { get; set; }
}
