/*
 * Holds a main product group as an integer id and a name, both settable without checks;
 * ProductSubGroupDATA refers to it through ProductMainGroupId.
 */
namespace BridaRel.DATA
{
    public class ProductMainGroupDATA
    {
        #region [ - public properties - ]

        private int _ProductMainGroupId;
        public int ProductMainGroupId
        {
            get { return _ProductMainGroupId; }
            set { _ProductMainGroupId = value; }
        }

        private string _ProductMainGroupName;
        public string ProductMainGroupName
        {
            get { return _ProductMainGroupName; }
            set { _ProductMainGroupName = value; }
        }
        #endregion
    }
}
