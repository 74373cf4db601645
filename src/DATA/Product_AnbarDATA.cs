/*
 * Holds one pairing of a ProductId and an AnbarId with two decimals, Exist and FirstExist, under
 * its own Product_AnbarId.
 */
namespace BridaRel.DATA
{
    public class Product_AnbarDATA
    {
        #region [ - public properties - ]

        private int _Product_AnbarId;
        public int Product_AnbarId
        {
            get { return _Product_AnbarId; }
            set { _Product_AnbarId = value; }
        }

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

        /// <summary>
        /// Stored as given and not recomputed from FirstExist; the decimal type holds fractions
        /// such as 2.5, and negative values are not rejected.
        /// </summary>
        private decimal _Exist;
        public decimal Exist
        {
            get { return _Exist; }
            set { _Exist = value; }
        }

        private decimal _FirstExist;
        public decimal FirstExist
        {
            get { return _FirstExist; }
            set { _FirstExist = value; }
        }
        #endregion
    }
}
