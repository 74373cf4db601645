/*
 * Holds one bank account row as plain get/set properties, with no validation or derived values;
 * every setter stores its value as given.
 */
using System.Web;

namespace BridaRel.DATA
{
    public class BankAccountsDATA
    {
        /// <summary>
        /// Unset fields keep their language defaults: 0 for the ids, false for the flags and null
        /// for the strings. Unlike AnbarDATA, no getter here substitutes an empty string.
        /// </summary>
        int _AccountId;
        int _BankId;
        int _CustomerId;
        string _BranchName;
        string _BranchNumber;
        /// <summary>
        /// Account, branch and card numbers are strings, so leading zeros and non-digit characters
        /// are kept exactly as supplied.
        /// </summary>
        string _AccountNumber;
        string _Col_Code;
        string _Moien_Code;
        string _Tafzili_Code;
        bool _Jari_Hasaneh;
        string _Description;
        bool _Pos_Connected;
        string _PosSerial;
        bool _IsActive;
        string _CartNumber;
        string _SahebHesab;
        bool _HasShaba;
        string _Shaba;

        public int AccountId
        {
            get { return _AccountId; }
            set { _AccountId = value; }
        }

        public int BankId
        {
            get { return _BankId; }
            set { _BankId = value; }
        }

        public int CustomerId
        {
            get { return _CustomerId; }
            set { _CustomerId = value; }
        }

        public string BranchName
        {
            get { return _BranchName; }
            set { _BranchName = value; }
        }

        public string BranchNumber
        {
            get { return _BranchNumber; }
            set { _BranchNumber = value; }
        }

        public string AccountNumber
        {
            get { return _AccountNumber; }
            set { _AccountNumber = value; }
        }

        /// <summary>
        /// Col_Code, Moien_Code and Tafzili_Code are free strings; nothing here checks their format
        /// or that they agree with one another.
        /// </summary>
        public string Col_Code
        {
            get { return _Col_Code; }
            set { _Col_Code = value; }
        }

        public string Moien_Code
        {
            get { return _Moien_Code; }
            set { _Moien_Code = value; }
        }

        public string Tafzili_Code
        {
            get { return _Tafzili_Code; }
            set { _Tafzili_Code = value; }
        }

        public bool Jari_Hasaneh
        {
            get { return _Jari_Hasaneh; }
            set { _Jari_Hasaneh = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Pos_Connected and PosSerial are independent: setting the flag neither requires nor
        /// clears a serial.
        /// </summary>
        public bool Pos_Connected
        {
            get { return _Pos_Connected; }
            set { _Pos_Connected = value; }
        }

        public string PosSerial
        {
            get { return _PosSerial; }
            set { _PosSerial = value; }
        }

        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }

        public string CartNumber
        {
            get { return _CartNumber; }
            set { _CartNumber = value; }
        }

        public string SahebHesab
        {
            get { return _SahebHesab; }
            set { _SahebHesab = value; }
        }

        /// <summary>
        /// HasShaba and Shaba are likewise independent, so a record can hold a Shaba while HasShaba
        /// is false.
        /// </summary>
        public bool HasShaba
        {
            get { return _HasShaba; }
            set { _HasShaba = value; }
        }

        public string Shaba
        {
            get { return _Shaba; }
            set { _Shaba = value; }
        }

       
    }
}
