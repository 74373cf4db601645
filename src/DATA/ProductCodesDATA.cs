/*
 * Holds one code string for a ProductId and an AnbarId under its own ProductCodeId, so one product
 * can appear in several instances with different codes; nothing here checks that a code is unique
 * or non-empty.
 */
namespace BridaRel.DATA
{
    public class ProductCodesDATA
    {
        #region [ - public properties - ]

        private int _ProductCodeId;
        public int ProductCodeId
        {
            get { return _ProductCodeId; }
            set { _ProductCodeId = value; }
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

        private string _ProductCode;
        public string ProductCode
        {
            get { return _ProductCode; }
            set { _ProductCode = value; }
        }
        #endregion
    }
}
