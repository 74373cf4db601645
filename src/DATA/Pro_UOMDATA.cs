/*
 * Pairs a ProductId with a UOMId and carries a conversion factor, two prices, a discount percent
 * and the product code, all as plain settable values with no checks.
 */
namespace BridaRel.DATA
{
    public class Pro_UOMDATA
    {
        #region [ - public properties - ]

        private int _Pro_UOMId;
        public int Pro_UOMId
        {
            get { return _Pro_UOMId; }
            set { _Pro_UOMId = value; }
        }

        private int _ProductId;
        public int ProductId
        {
            get { return _ProductId; }
            set { _ProductId = value; }
        }

        private int _UOMId;
        public int UOMId
        {
            get { return _UOMId; }
            set { _UOMId = value; }
        }

        /// <summary>
        /// Defaults to 0 and accepts zero or negative values; code that divides by it would meet
        /// that zero on an unset instance.
        /// </summary>
        private decimal _ConvertionFactor;
        public decimal ConvertionFactor
        {
            get { return _ConvertionFactor; }
            set { _ConvertionFactor = value; }
        }

        private decimal _SalePrice;
        public decimal SalePrice
        {
            get { return _SalePrice; }
            set { _SalePrice = value; }
        }

        /// <summary>
        /// Text held beside ProductId; this class does not keep the two in step.
        /// </summary>
        private string _ProductCode;
        public string ProductCode
        {
            get { return _ProductCode; }
            set { _ProductCode = value; }
        }

        /// <summary>
        /// A percent kept as a plain decimal with no 0..100 check.
        /// </summary>
        private decimal _PercentDiscount;
        public decimal PercentDiscount
        {
            get { return _PercentDiscount; }
            set { _PercentDiscount = value; }
        }

        private decimal _MasrafkonandehPrice;
        public decimal MasrafkonandehPrice
        {
            get { return _MasrafkonandehPrice; }
            set { _MasrafkonandehPrice = value; }
        }
        #endregion
    }
}
