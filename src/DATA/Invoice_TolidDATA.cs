/*
 * Holds a header of ids, product text, invoice type, number, date and time, and the decimals Few
 * and Price, together with two child lists of Invoice_TolidItemDATA and
 * Invoice_TolidHazinehSarfaslDATA. Both list getters create an empty list the first time they are
 * read, so children can be added straight away, and assigning either list replaces the whole
 * collection by reference. Nothing in the class ties header values to the children: Few and Price
 * are not summed from the items or from the HazinehValue entries.
 */
using System;
using System.Collections.Generic;

namespace BridaRel.DATA
{
    public class Invoice_TolidDATA
    {
        #region [ - public properties - ]

        /// <summary>
        /// The ids are plain integers with no check against any other record; zero is their
        /// unassigned value.
        /// </summary>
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

        private int _UOMId;
        public int UOMId
        {
            get { return _UOMId; }
            set { _UOMId = value; }
        }

        /// <summary>
        /// A char, so it reads as '\0' when unset.
        /// </summary>
        private char _InvoiceType;
        public char InvoiceType
        {
            get { return _InvoiceType; }
            set { _InvoiceType = value; }
        }

        /// <summary>
        /// An int here, while InvoiceDATA stores InvoiceNumber as a string, so values copied
        /// between the two need conversion; for example int.Parse("0012") gives 12 and drops the
        /// leading zeros.
        /// </summary>
        private int _InvoiceNumber;
        public int InvoiceNumber
        {
            get { return _InvoiceNumber; }
            set { _InvoiceNumber = value; }
        }

        /// <summary>
        /// Date and time are kept apart: InvoiceDate defaults to DateTime.MinValue, and InvoiceTime
        /// is free text that is never parsed or merged into it.
        /// </summary>
        private DateTime _InvoiceDate;
        public DateTime InvoiceDate
        {
            get { return _InvoiceDate; }
            set { _InvoiceDate = value; }
        }

        private string _InvoiceTime;
        public string InvoiceTime
        {
            get { return _InvoiceTime; }
            set { _InvoiceTime = value; }
        }

        /// <summary>
        /// A decimal with no sign or range check.
        /// </summary>
        private decimal _Few;
        public decimal Few
        {
            get { return _Few; }
            set { _Few = value; }
        }

        private decimal _Price;
        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; }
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

        private IList<Invoice_TolidItemDATA> _TheInvoice_TolidItem;
        public IList<Invoice_TolidItemDATA> TheInvoice_TolidItem
        {
            get
            {
                // The getter never returns null; a null stored through the setter is replaced by a
                // fresh empty list on the next read.
                if (_TheInvoice_TolidItem == null) _TheInvoice_TolidItem = new List<Invoice_TolidItemDATA>();
                return _TheInvoice_TolidItem;
            }
            set { _TheInvoice_TolidItem = value; }
        }

        private IList<Invoice_TolidHazinehSarfaslDATA> _TheInvoice_TolidHazinehSarfasl;
        public IList<Invoice_TolidHazinehSarfaslDATA> TheInvoice_TolidHazinehSarfasl
        {
            get
            {
                // Created lazily in the same way as the item list; the two collections are
                // separate objects, so adding to one never changes the other.
                if (_TheInvoice_TolidHazinehSarfasl == null) _TheInvoice_TolidHazinehSarfasl = new List<Invoice_TolidHazinehSarfaslDATA>();
                return _TheInvoice_TolidHazinehSarfasl;
            }
            set { _TheInvoice_TolidHazinehSarfasl = value; }
        }
        #endregion
    }
}
