/*
 * Describes one ordered equipment item. Every constructor runs Init, which sets a quantity of 1,
 * one zero-priced purchase PricingItem and default ItemSettings. This keeps the MinLength(1) rule
 * on PricingItems met from the start.
 */
using PRIVETEC.Shared.Enums.PAPI;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class EquipmentItem
    {
        public EquipmentItem()
        {
            Init();
        }

        public EquipmentItem(EquipmentItemCode itemCode)
        {
            Code = itemCode;
            Init();
        }

        public EquipmentItem(EquipmentItemCode itemCode, DeployType deployType)
        {
            Code = itemCode;
            // Init must run before the next line, because ItemSettings only exists after Init.
            // Reversing the order would dereference null.
            Init();
            ItemSettings.DeployType = deployType;
        }

        private void Init()
        {
            Quantity = 1;
            PricingItems = new List<PricingItem>();
            ItemSettings = new ItemSettings();
            PricingItems.Add(new PricingItem());
        }

        [Required]

        public EquipmentItemCode? Code { get; set; }

        /// <summary>
        /// Quantity must be at least 1.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int? Quantity { get; set; }

        [Required]
        [MinLength(1)]
        public List<PricingItem>? PricingItems { get; set; }

        [Required]
        public ItemSettings? ItemSettings { get; set; }
    }
}
