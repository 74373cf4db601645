/*
 * Holds an invoice header and its lines; the line list is created on first read, so lines can be
 * added to a fresh instance without setting the list first.
 */
using System.Collections.Generic;

namespace BridaRel.DATA
{
    public class InvoiceDATA
    {
        #region [ - public properties - ]

        private int _InvoiceId;
        public int InvoiceId
        {
            get { return _InvoiceId; }
            set { _InvoiceId = value; }
        }

        /// <summary>
        /// A char, so an unset type is '\0' rather than null.
        /// </summary>
        private char _InvoiceType;
        public char InvoiceType
        {
            get { return _InvoiceType; }
            set { _InvoiceType = value; }
        }

        /// <summary>
        /// A string here, unlike the int InvoiceNumber of Invoice_TolidDATA, so non-numeric text
        /// and leading zeros are kept.
        /// </summary>
        private string _InvoiceNumber;
        public string InvoiceNumber
        {
            get { return _InvoiceNumber; }
            set { _InvoiceNumber = value; }
        }

        private IList<InvoiceItemDATA> _InvoiceItem;
        public IList<InvoiceItemDATA> InvoiceItem
        {
            get
            {
                // Assigning null through the setter is allowed; the next read replaces it with a
                // new empty list, so the getter never returns null.
                if (_InvoiceItem == null) _InvoiceItem = new List<InvoiceItemDATA>();
                return _InvoiceItem;
            }
            set { _InvoiceItem = value; }
        }
        #endregion
    }
}
