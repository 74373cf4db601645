/*
 * Holds one invoice line as names, codes and decimal amounts, each a plain settable value. None of
 * the amounts is computed from another: setting Price or SumFew does not change SumPrice, and the
 * discount, Maliat and Avarez values do not feed SubTotalPrice or TotalPrice. Whoever fills an
 * item must keep these figures consistent. Unset strings are null and unset amounts are zero.
 */
namespace BridaRel.DATA
{
    public class InvoiceItemDATA
    {
        #region [ - public properties - ]

        /// <summary>
        /// The line carries group, product and unit names as text rather than ids, so reading it
        /// needs no further lookup.
        /// </summary>
        private string _AnbarName;
        public string AnbarName
        {
            get { return _AnbarName; }
            set { _AnbarName = value; }
        }

        private string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private string _ProductMainGroupName;
        public string ProductMainGroupName
        {
            get { return _ProductMainGroupName; }
            set { _ProductMainGroupName = value; }
        }

        private string _ProductSubGroupName;
        public string ProductSubGroupName
        {
            get { return _ProductSubGroupName; }
            set { _ProductSubGroupName = value; }
        }

        private string _ProductCode;
        public string ProductCode
        {
            get { return _ProductCode; }
            set { _ProductCode = value; }
        }

        private string _ProductName;
        public string ProductName
        {
            get { return _ProductName; }
            set { _ProductName = value; }
        }

        private string _UOMName;
        public string UOMName
        {
            get { return _UOMName; }
            set { _UOMName = value; }
        }

        private decimal _SumFew;
        public decimal SumFew
        {
            get { return _SumFew; }
            set { _SumFew = value; }
        }

        /// <summary>
        /// Price and SumPrice are independent: with Price 100 and SumFew 3, SumPrice stays 0 until
        /// the caller stores 300.
        /// </summary>
        private decimal _Price;
        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        private decimal _SumPrice;
        public decimal SumPrice
        {
            get { return _SumPrice; }
            set { _SumPrice = value; }
        }

        /// <summary>
        /// DiscountPercent and DiscountValue are kept side by side with no link; for SumPrice 100
        /// and DiscountPercent 10, DiscountValue stays 0 unless the caller sets it to 10.
        /// </summary>
        private decimal _DiscountPercent;
        public decimal DiscountPercent
        {
            get { return _DiscountPercent; }
            set { _DiscountPercent = value; }
        }

        private decimal _DiscountValue;
        public decimal DiscountValue
        {
            get { return _DiscountValue; }
            set { _DiscountValue = value; }
        }

        private decimal _SubTotalPrice;
        public decimal SubTotalPrice
        {
            get { return _SubTotalPrice; }
            set { _SubTotalPrice = value; }
        }

        /// <summary>
        /// Maliat and Avarez are plain amounts here; no percentage is applied to any other field.
        /// </summary>
        private decimal _Maliat;
        public decimal Maliat
        {
            get { return _Maliat; }
            set { _Maliat = value; }
        }

        private decimal _Avarez;
        public decimal Avarez
        {
            get { return _Avarez; }
            set { _Avarez = value; }
        }

        /// <summary>
        /// The final amount as assigned; it is not recalculated when any field above changes.
        /// </summary>
        private decimal _TotalPrice;
        public decimal TotalPrice
        {
            get { return _TotalPrice; }
            set { _TotalPrice = value; }
        }
        #endregion
    }
}
