/*
 * Carries one device entry as two settable strings and an active flag, with no checks and no link
 * between them; a new instance has null strings and IsActive false.
 */
namespace BridaRel.DATA
{
    public class DashboardRemoteDevicesDATA
    {
        #region [ - public properties - ]

        private string _AndroidDeviceId;
        public string AndroidDeviceId
        {
            get { return _AndroidDeviceId; }
            set { _AndroidDeviceId = value; }
        }

        private string _TabadolKey;
        public string TabadolKey
        {
            get { return _TabadolKey; }
            set { _TabadolKey = value; }
        }

        private bool _IsActive;
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }
        #endregion
    }
}
