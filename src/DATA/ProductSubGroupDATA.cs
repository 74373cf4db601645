/*
 * Holds a product subgroup as its own id and name plus the ProductMainGroupId of its parent group.
 * The parent is kept only as a number, so nothing here checks that a matching ProductMainGroupDATA
 * exists.
 */
namespace BridaRel.DATA
{
    public class ProductSubGroupDATA
    {
        #region [ - public properties - ]

        private int _ProductMainGroupId;
        public int ProductMainGroupId
        {
            get { return _ProductMainGroupId; }
            set { _ProductMainGroupId = value; }
        }

        private int _ProductSubGroupId;
        public int ProductSubGroupId
        {
            get { return _ProductSubGroupId; }
            set { _ProductSubGroupId = value; }
        }

        private string _ProductSubGroupName;
        public string ProductSubGroupName
        {
            get { return _ProductSubGroupName; }
            set { _ProductSubGroupName = value; }
        }
        #endregion
    }
}
