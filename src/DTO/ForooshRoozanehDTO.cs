/*
 * Holds one row of a product report: storage place, main and sub group names, product code and
 * name, unit name and count in that unit, base unit name, and quantity and money totals. The class
 * is a plain data carrier with no logic, so each value is whatever the code that fills it sets,
 * and an unset string stays null while an unset decimal stays 0.
 */
namespace BridaRel.DTO
{
    public class ForooshRoozanehDTO
    {
        #region Private Members

        int _ProductId;
        string _AnbarName;
        string _ProductMainGroupName;
        string _ProductSubGroupName;
        string _ProductCode;
        string _ProductName;
        string _UOMName;
        /// <summary>
        /// FewInUOM and BaseUOMName are stored apart from UOMName, and nothing here converts
        /// between units, so any conversion must happen before the object is filled.
        /// </summary>
        decimal _FewInUOM;
        string _BaseUOMName;
        decimal _SumFew;
        decimal _Price;
        /// <summary>
        /// SumPrice is stored as given; this class does not compute it from Price and SumFew, so
        /// code that changes one of them must also set the others.
        /// </summary>
        decimal _SumPrice;

        #endregion Private Members

        #region Public Properties

        public int ProductId
        {
            get { return _ProductId; }
            set { _ProductId = value; }
        }

        public string AnbarName
        {
            get { return _AnbarName; }
            set { _AnbarName = value; }
        }

        public string ProductMainGroupName
        {
            get { return _ProductMainGroupName; }
            set { _ProductMainGroupName = value; }
        }

        public string ProductSubGroupName
        {
            get { return _ProductSubGroupName; }
            set { _ProductSubGroupName = value; }
        }

        public string ProductCode
        {
            get { return _ProductCode; }
            set { _ProductCode = value; }
        }

        public string ProductName
        {
            get { return _ProductName; }
            set { _ProductName = value; }
        }

        public string UOMName
        {
            get { return _UOMName; }
            set { _UOMName = value; }
        }

        public decimal FewInUOM
        {
            get { return _FewInUOM; }
            set { _FewInUOM = value; }
        }

        public string BaseUOMName
        {
            get { return _BaseUOMName; }
            set { _BaseUOMName = value; }
        }

        public decimal SumFew
        {
            get { return _SumFew; }
            set { _SumFew = value; }
        }

        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        public decimal SumPrice
        {
            get { return _SumPrice; }
            set { _SumPrice = value; }
        }

        #endregion Public Properties

    }
}
