/*
 * Pairs a ProductId with a SellTypeId and a decimal Price under its own Pro_SellTypeId. The class
 * enforces no uniqueness, so two instances may hold the same product and sell type with different
 * prices.
 */
namespace BridaRel.DATA
{
    public class Pro_SellTypeDATA
    {
        #region [ - public properties - ]

        private int _Pro_SellTypeId;
        public int Pro_SellTypeId
        {
            get { return _Pro_SellTypeId; }
            set { _Pro_SellTypeId = value; }
        }

        private int _ProductId;
        public int ProductId
        {
            get { return _ProductId; }
            set { _ProductId = value; }
        }

        private int _SellTypeId;
        public int SellTypeId
        {
            get { return _SellTypeId; }
            set { _SellTypeId = value; }
        }

        private decimal _Price;
        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; }
        }
        #endregion
    }
}
