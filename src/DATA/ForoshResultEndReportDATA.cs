/*
 * Holds seven decimal totals as separate settable values with no arithmetic between them. In
 * particular nothing here requires Naghd, Cart, MyCheck and Nesieh to add up to any other figure,
 * so any such relation has to be kept by the code that fills the object. Unset totals read as
 * zero.
 */
namespace BridaRel.DATA
{
    public class ForoshResultEndReportDATA
    {
        #region [ - public properties - ]

        private decimal _TotalEzafat;
        public decimal TotalEzafat
        {
            get { return _TotalEzafat; }
            set { _TotalEzafat = value; }
        }

        private decimal _TotalKosorat;
        public decimal TotalKosorat
        {
            get { return _TotalKosorat; }
            set { _TotalKosorat = value; }
        }

        private decimal _Naghd;
        public decimal Naghd
        {
            get { return _Naghd; }
            set { _Naghd = value; }
        }

        private decimal _Cart;
        public decimal Cart
        {
            get { return _Cart; }
            set { _Cart = value; }
        }

        private decimal _MyCheck;
        public decimal MyCheck
        {
            get { return _MyCheck; }
            set { _MyCheck = value; }
        }

        private decimal _Nesieh;
        public decimal Nesieh
        {
            get { return _Nesieh; }
            set { _Nesieh = value; }
        }

        /// <summary>
        /// Stored as given; this class neither rounds it nor derives it from the other totals.
        /// </summary>
        private decimal _SumGerdShodeh;
        public decimal SumGerdShodeh
        {
            get { return _SumGerdShodeh; }
            set { _SumGerdShodeh = value; }
        }
        #endregion
    }
}
