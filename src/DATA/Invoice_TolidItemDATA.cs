/*
 * Holds one child line of Invoice_TolidDATA: three ids, a product code, two unit ids, the decimals
 * FewInUOM, Few and AvePurchasePrice, and two text fields, each a plain settable value.
 * Invoice_TolidId is just a number; the line holds no reference back to its parent object.
 */
namespace BridaRel.DATA
{
    public class Invoice_TolidItemDATA
    {
        #region [ - public properties - ]

        private int _Invoice_TolidId;
        public int Invoice_TolidId
        {
            get { return _Invoice_TolidId; }
            set { _Invoice_TolidId = value; }
        }

        private int _AnbarId;
        public int AnbarId
        {
            get { return _AnbarId; }
            set { _AnbarId = value; }
        }

        private int _ProductId;
        public int ProductId
        {
            get { return _ProductId; }
            set { _ProductId = value; }
        }

        private string _ProductCode;
        public string ProductCode
        {
            get { return _ProductCode; }
            set { _ProductCode = value; }
        }

        /// <summary>
        /// UOMId and BaseUOMId are stored separately, and no conversion between FewInUOM and Few
        /// happens here: setting FewInUOM to 2 leaves Few at 0 until the caller assigns it.
        /// </summary>
        private int _UOMId;
        public int UOMId
        {
            get { return _UOMId; }
            set { _UOMId = value; }
        }

        private int _BaseUOMId;
        public int BaseUOMId
        {
            get { return _BaseUOMId; }
            set { _BaseUOMId = value; }
        }

        private decimal _FewInUOM;
        public decimal FewInUOM
        {
            get { return _FewInUOM; }
            set { _FewInUOM = value; }
        }

        private decimal _Few;
        public decimal Few
        {
            get { return _Few; }
            set { _Few = value; }
        }

        /// <summary>
        /// Stored as given; it is not taken from ProductDATA.AvePurchasePrice automatically.
        /// </summary>
        private decimal _AvePurchasePrice;
        public decimal AvePurchasePrice
        {
            get { return _AvePurchasePrice; }
            set { _AvePurchasePrice = value; }
        }

        private string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private string _Model;
        public string Model
        {
            get { return _Model; }
            set { _Model = value; }
        }
        #endregion
    }
}
