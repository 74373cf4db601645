/*
 * Holds one product record: ids, code and name, several prices, an active flag, text fields, and
 * Maliat, Avarez and discount values. Each property reads and writes its own field with no checks
 * and no computation, so PhiTamamShodehAfterMaliatAvarez is not derived from SalePrice, Maliat,
 * Avarez or PercentDiscount, and a caller must assign it. Unset numbers read as zero, unset
 * strings as null and the flags as false.
 */
namespace BridaRel.DATA
{
    public class ProductDATA
    {
        #region [ - public properties - ]

        /// <summary>
        /// ProductId, AnbarId, ProductSubGroupId and UOMId are separate integers; the class does
        /// not hold the related objects.
        /// </summary>
        private int _ProductId;
        public int ProductId
        {
            get { return _ProductId; }
            set { _ProductId = value; }
        }

        private int _AnbarId;
        public int AnbarId
        {
            get { return _AnbarId; }
            set { _AnbarId = value; }
        }

        private int _ProductSubGroupId;
        public int ProductSubGroupId
        {
            get { return _ProductSubGroupId; }
            set { _ProductSubGroupId = value; }
        }

        private int _UOMId;
        public int UOMId
        {
            get { return _UOMId; }
            set { _UOMId = value; }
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

        /// <summary>
        /// AvePurchasePrice, PurchasePrice, SalePrice and LastSalePrice are independent decimals;
        /// changing one leaves the rest as they were.
        /// </summary>
        private decimal _AvePurchasePrice;
        public decimal AvePurchasePrice
        {
            get { return _AvePurchasePrice; }
            set { _AvePurchasePrice = value; }
        }

        private decimal _PurchasePrice;
        public decimal PurchasePrice
        {
            get { return _PurchasePrice; }
            set { _PurchasePrice = value; }
        }

        private decimal _SalePrice;
        public decimal SalePrice
        {
            get { return _SalePrice; }
            set { _SalePrice = value; }
        }

        /// <summary>
        /// Defaults to false, so a new instance reads as inactive until it is set.
        /// </summary>
        private bool _IsActive;
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }

        private string _Model;
        public string Model
        {
            get { return _Model; }
            set { _Model = value; }
        }

        private string _P_Country;
        public string P_Country
        {
            get { return _P_Country; }
            set { _P_Country = value; }
        }

        private string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private decimal _LastSalePrice;
        public decimal LastSalePrice
        {
            get { return _LastSalePrice; }
            set { _LastSalePrice = value; }
        }

        /// <summary>
        /// A flag stored beside Maliat and Avarez that the class itself never reads, so whether
        /// those values apply is left to the caller.
        /// </summary>
        private bool _Include_MaliatAvarez;
        public bool Include_MaliatAvarez
        {
            get { return _Include_MaliatAvarez; }
            set { _Include_MaliatAvarez = value; }
        }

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
        /// A percent kept as a decimal with no 0..100 check, so 150 or -5 is accepted.
        /// </summary>
        private decimal _PercentDiscount;
        public decimal PercentDiscount
        {
            get { return _PercentDiscount; }
            set { _PercentDiscount = value; }
        }

        private decimal _PhiTamamShodehAfterMaliatAvarez;
        public decimal PhiTamamShodehAfterMaliatAvarez
        {
            get { return _PhiTamamShodehAfterMaliatAvarez; }
            set { _PhiTamamShodehAfterMaliatAvarez = value; }
        }

        /// <summary>
        /// Another separate price, not tied to SalePrice or PercentDiscount.
        /// </summary>
        private decimal _MasrafkonandehPrice;
        public decimal MasrafkonandehPrice
        {
            get { return _MasrafkonandehPrice; }
            set { _MasrafkonandehPrice = value; }
        }
        #endregion
    }
}
