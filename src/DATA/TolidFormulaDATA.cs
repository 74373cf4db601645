/*
 * Holds one TolidFormula header record together with its two child collections,
 * TolidFormulaItemDATA lines and TolidFormula_HazinehSarfaslDATA entries. Scalar properties are
 * plain get/set wrappers over private fields. The two list properties create an empty List on
 * first read when their field is null, so code can add children to a new instance without
 * allocating a list first. List and IList come from System.Collections.Generic, which is why it is
 * imported.
 */
using System.Collections.Generic;

namespace BridaRel.DATA
{
    public class TolidFormulaDATA
    {
        #region [ - Public Variables - ]

        private int _TolidFormulaId;
        public int TolidFormulaId
        {
            get { return _TolidFormulaId; }
            set { _TolidFormulaId = value; }
        }

        private int _AnbarId;
        public int AnbarId
        {
            get { return _AnbarId; }
            set { _AnbarId = value; }
        }

        private int _ProductId;
        public int ProductId
        {
            get { return _ProductId; }
            set { _ProductId = value; }
        }

        private string _ProductCode;
        public string ProductCode
        {
            get { return _ProductCode; }
            set { _ProductCode = value; }
        }

        private int _UOMId;
        public int UOMId
        {
            get { return _UOMId; }
            set { _UOMId = value; }
        }

        private string _Comment;
        public string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }

        private int _UserId;
        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        /// <summary>
        /// Reading TheTolidFormulaItem never returns null: a null field, whether never set or set
        /// to null through the setter, is replaced on the next read by a new empty list. An
        /// assigned list is stored by reference, so the caller and this object share it.
        /// </summary>
        private IList<TolidFormulaItemDATA> _theTolidFormulaItem;
        public IList<TolidFormulaItemDATA> TheTolidFormulaItem
        {
            get
            {
                if (_theTolidFormulaItem == null) _theTolidFormulaItem = new List<TolidFormulaItemDATA>();
                return _theTolidFormulaItem;
            }
            set { _theTolidFormulaItem = value; }
        }

        /// <summary>
        /// InvoiceTime and InvoiceDate are held as strings with no parsing or format check.
        /// </summary>
        private string _InvoiceTime;
        public string InvoiceTime
        {
            get { return _InvoiceTime; }
            set { _InvoiceTime = value; }
        }

        private string _InvoiceDate;
        public string InvoiceDate
        {
            get { return _InvoiceDate; }
            set { _InvoiceDate = value; }
        }

        /// <summary>
        /// InvoiceType and TypeLine are single chars that read as '\0' until set.
        /// </summary>
        private char _InvoiceType;
        public char InvoiceType
        {
            get { return _InvoiceType; }
            set { _InvoiceType = value; }
        }

        private decimal _Few;
        public decimal Few
        {
            get { return _Few; }
            set { _Few = value; }
        }

        private char _TypeLine;
        public char TypeLine
        {
            get { return _TypeLine; }
            set { _TypeLine = value; }
        }

        private byte[] _myTimeStamp;
        public byte[] MyTimeStamp
        {
            get { return _myTimeStamp; }
            set { _myTimeStamp = value; }
        }

        /// <summary>
        /// Follows the same lazy rule as TheTolidFormulaItem: the getter fills a null field with a
        /// new empty list, so this property never returns null either.
        /// </summary>
        private IList<TolidFormula_HazinehSarfaslDATA> _theTolidFormula_HazinehSarfasl;
        public IList<TolidFormula_HazinehSarfaslDATA> TheTolidFormula_HazinehSarfasl
        {
            get
            {
                if (_theTolidFormula_HazinehSarfasl == null) _theTolidFormula_HazinehSarfasl = new List<TolidFormula_HazinehSarfaslDATA>();
                return _theTolidFormula_HazinehSarfasl;
            }
            set { _theTolidFormula_HazinehSarfasl = value; }
        }

        private string _ProductName;
        public string ProductName
        {
            get { return _ProductName; }
            set { _ProductName = value; }
        }

        private string _Model;
        public string Model
        {
            get { return _Model; }
            set { _Model = value; }
        }

        #endregion
    }
}
