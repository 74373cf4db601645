/*
 * Carries one past sale line of a product: date, customer, quantity with its unit, price, invoice
 * and sanad numbers, storage place and discount. Only System is imported, for DateTime, and the
 * class stores values without computing any of them.
 */
using System;

namespace BridaRel.DTO
{
    public class LastProductPriceDTO
    {
        #region Private Members
        /// <summary>
        /// Unlike the string dates in the Moien classes, the date here is a DateTime, so an unset
        /// value is DateTime.MinValue rather than null.
        /// </summary>
        DateTime _InvoiceDate;
        string _CustomerName;
        decimal _Few;
        string _UOMName;
        decimal _Price;
        string _InvoiceNumber;
        string _SanadNumber;
        string _AnbarName;
        /// <summary>
        /// DiscountPercent and DiscountValue are independent fields; neither setter derives one
        /// from the other or from Price.
        /// </summary>
        decimal _DiscountPercent;
        decimal _DiscountValue;

        #endregion Private Members

        #region Public Properties

        public DateTime InvoiceDate
        {
            get { return _InvoiceDate; }
            set { _InvoiceDate = value; }
        }

        public string CustomerName
        {
            get { return _CustomerName; }
            set { _CustomerName = value; }
        }

        public decimal Few
        {
            get { return _Few; }
            set { _Few = value; }
        }

        public string UOMName
        {
            get { return _UOMName; }
            set { _UOMName = value; }
        }

        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        public string InvoiceNumber
        {
            get { return _InvoiceNumber; }
            set { _InvoiceNumber = value; }
        }

        public string SanadNumber
        {
            get { return _SanadNumber; }
            set { _SanadNumber = value; }
        }

        public string AnbarName
        {
            get { return _AnbarName; }
            set { _AnbarName = value; }
        }

        public decimal DiscountPercent
        {
            get { return _DiscountPercent; }
            set { _DiscountPercent = value; }
        }

        public decimal DiscountValue
        {
            get { return _DiscountValue; }
            set { _DiscountValue = value; }
        }

        #endregion Public Properties
    }


}
