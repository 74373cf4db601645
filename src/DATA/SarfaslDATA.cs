/*
 * Holds one Sarfasl record as a plain property bag: integer keys, name and code strings, three
 * further code strings, a CanDelete flag, a decimal Mandeh, a description, an expense center id
 * and a timestamp byte array. Every property reads and writes its own private field with no
 * checks, so nothing here validates or converts values.
 */
namespace BridaRel.DATA
{
    public class SarfaslDATA
    {
        #region [ - Public Variables - ]

        /// <summary>
        /// Value-type fields start at their defaults when unset: the ids are 0, CanDelete is false
        /// and Mandeh is 0m, while every string field starts as null.
        /// </summary>
        private int _SarfaslId;
        public int SarfaslId
        {
            get { return _SarfaslId; }
            set { _SarfaslId = value; }
        }
      
        private string _SarfaslName;
        public string SarfaslName
        {
            get { return _SarfaslName; }
            set { _SarfaslName = value; }
        }

        private string _SarfaslCode;
        public string SarfaslCode
        {
            get { return _SarfaslCode; }
            set { _SarfaslCode = value; }
        }

        private int _Eccense_GroupId;
        public int Eccense_GroupId
        {
            get { return _Eccense_GroupId; }
            set { _Eccense_GroupId = value; }
        }

        private int _GroupsId;
        public int GroupsId
        {
            get { return _GroupsId; }
            set { _GroupsId = value; }
        }

        private string _Col_Code;
        public string Col_Code
        {
            get { return _Col_Code; }
            set { _Col_Code = value; }
        }

        private string _Moien_Code;
        public string Moien_Code
        {
            get { return _Moien_Code; }
            set { _Moien_Code = value; }
        }

        private string _Tafzili_Code;
        public string Tafzili_Code
        {
            get { return _Tafzili_Code; }
            set { _Tafzili_Code = value; }
        }

        private bool _CanDelete;
        public bool CanDelete
        {
            get { return _CanDelete; }
            set { _CanDelete = value; }
        }

        private decimal _Mandeh;
        public decimal Mandeh
        {
            get { return _Mandeh; }
            set { _Mandeh = value; }
        }

        private string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private int _ExpenseCenterId;
        public int ExpenseCenterId
        {
            get { return _ExpenseCenterId; }
            set { _ExpenseCenterId = value; }
        }

        /// <summary>
        /// The getter and setter hand over the array reference itself, so a caller that changes its
        /// bytes also changes the value held here.
        /// </summary>
        private byte[] _myTimeStamp;
        public byte[] MyTimeStamp
        {
            get { return _myTimeStamp; }
            set { _myTimeStamp = value; }
        }

        #endregion
    }  
    
}
