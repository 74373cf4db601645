/*
 * Holds one user record: an integer id, a user name, a password string and two flags, SuperVisor
 * and IsActive. All five properties are plain wrappers over private fields with no checks.
 */
namespace BridaRel.DATA
{
    public class UsersDATA
    {
        #region [ - public properties - ]

        private int _UserId;
        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        private string _UserName;
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }


        private string _UserPassword;
        public string UserPassword
        {
            get { return _UserPassword; }
            set { _UserPassword = value; }
        }


        /// <summary>
        /// Both flags read false until set, so a new instance is an inactive, non-supervisor user.
        /// </summary>
        private bool _SuperVisor;
        public bool SuperVisor
        {
            get { return _SuperVisor; }
            set { _SuperVisor = value; }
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
