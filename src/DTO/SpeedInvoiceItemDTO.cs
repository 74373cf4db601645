/*
 * Carries one invoice line: product code and name, a decimal Few, a price, a subtotal, a discount
 * and a total. Each value is set on its own.
 */
using System;
using System.Web;

namespace BridaRel.DTO
{
    public class SpeedInvoiceItemDTO
    {
        private String _ProductCode;
        private String _ProductName;
        private Decimal _Few;
        private Decimal _Price;
        /// <summary>
        /// None of the three amounts below is computed here from Few and Price, so callers must
        /// keep them consistent.
        /// </summary>
        private Decimal _SubTotalPrice;
        private Decimal _DiscountValue;
        private Decimal _TotalPrice;

        public string ProductCode { get => _ProductCode; set => _ProductCode = value; }

        public string ProductName { get => _ProductName; set => _ProductName = value; }

        public decimal Few { get => _Few; set => _Few = value; }

        public decimal Price { get => _Price; set => _Price = value; }

        public decimal SubTotalPrice { get => _SubTotalPrice; set => _SubTotalPrice = value; }

        public decimal DiscountValue { get => _DiscountValue; set => _DiscountValue = value; }

        public decimal TotalPrice { get => _TotalPrice; set => _TotalPrice = value; }
    }
}
