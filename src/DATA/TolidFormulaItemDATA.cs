/*
 * Holds one line belonging to a TolidFormula, linked back by TolidFormulaId. It carries AnbarId,
 * ProductId and ProductCode, two unit ids (UOMId and BaseUOMId), the decimals FewInUOM, Few and
 * AvePurchasePrice, a model and a description. Every property is a plain wrapper over its private
 * field, and nothing here relates FewInUOM to Few or checks the unit ids.
 */
namespace BridaRel.DATA
{
    public class TolidFormulaItemDATA
    {
        #region [ - Public Variables - ]

        /// <summary>
        /// The item id is a long while the parent TolidFormulaId is an int, so their ranges differ;
        /// both read 0 until set.
        /// </summary>
        private long _TolidFormulaItemId;
        public long TolidFormulaItemId
        {
            get { return _TolidFormulaItemId; }
            set { _TolidFormulaItemId = value; }
        }

        private int _TolidFormulaId;
        public int TolidFormulaId
        {
            get { return _TolidFormulaId; }
            set { _TolidFormulaId = value; }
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

        private int _BaseUOMId;
        public int BaseUOMId
        {
            get { return _BaseUOMId; }
            set { _BaseUOMId = value; }
        }

        private int _UOMId;
        public int UOMId
        {
            get { return _UOMId; }
            set { _UOMId = value; }
        }

        /// <summary>
        /// FewInUOM and Few are set independently, so any conversion between them has to be done by
        /// the caller.
        /// </summary>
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

        private string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private decimal _AvePurchasePrice;
        public decimal AvePurchasePrice
        {
            get { return _AvePurchasePrice; }
            set { _AvePurchasePrice = value; }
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
