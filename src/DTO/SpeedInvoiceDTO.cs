/*
 * Carries one row of an invoice summary: an id, a name, start date and time, three decimal
 * amounts, a total and a user name. All members are plain get/set properties.
 */
using System;

namespace BridaRel.DTO
{
    public class SpeedInvoiceDTO
    {
        private Int32 _SpeedInvoiceId;
        private String _FullName;
        /// <summary>
        /// The date and time are kept as strings, so their format is whatever the code that fills
        /// them uses.
        /// </summary>
        private String _StartDate;
        private String _StartTime;
        private Decimal _FNaghd;
        private Decimal _Fcart;
        private Decimal _FNesieh;
        /// <summary>
        /// This is stored independently; nothing in the class ties it to FNaghd, Fcart or FNesieh.
        /// </summary>
        private Decimal _TotalPrice;
        private String _UserName;

        public Int32 SpeedInvoiceId { get => _SpeedInvoiceId; set => _SpeedInvoiceId = value; }

        public String FullName { get => _FullName; set => _FullName = value; }

        public String StartDate { get => _StartDate; set => _StartDate = value; }

        public String StartTime { get => _StartTime; set => _StartTime = value; }

        public Decimal FNaghd { get => _FNaghd; set => _FNaghd = value; }

        public Decimal Fcart { get => _Fcart; set => _Fcart = value; }

        public Decimal FNesieh { get => _FNesieh; set => _FNesieh = value; }

        public Decimal TotalPrice { get => _TotalPrice; set => _TotalPrice = value; }

        public String UserName { get => _UserName; set => _UserName = value; }
    }
}
