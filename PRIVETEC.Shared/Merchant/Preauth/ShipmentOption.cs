/*
 * Two shipment choices with explicit numbers; PartialShipment, at 0, is the default.
 */
using System.ComponentModel;
namespace PRIVETEC.Shared.Merchant.Preauth;

public enum ShipmentOption {
    [Description("Partial Shipment")]
    PartialShipment = 0,

    [Description("Complete Shipment")]
    CompleteShipment = 1,
}
