/*
 * Pairs an integer UOMId with a UOMName string; both are plain get/set properties with no checks,
 * and the name reads null until set.
 */
namespace BridaRel.DATA
{
    public class UOMDATA
    {
        #region [ - Public Variables - ]

        private int _UOMId;
        public int UOMId
        {
            get { return _UOMId; }
            set { _UOMId = value; }
        }

        private string _UOMName;
        public string UOMName
        {
            get { return _UOMName; }
            set { _UOMName = value; }

        }

        #endregion
    }
}
