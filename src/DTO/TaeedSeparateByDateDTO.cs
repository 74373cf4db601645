/*
 * Carries a user id and name, a start date and an invoice count FewSpeedInvoice. All are plain
 * properties; the date is MinValue and the count 0 until set.
 */
using System;

namespace BridaRel.DTO
{
    public class TaeedSeparateByDateDTO
    {
        private Int32 _UserId;
        private String _UserName;
        private DateTime _StartDate;
        private Int32 _FewSpeedInvoice;

        public Int32 UserId { get => _UserId; set => _UserId = value; }

        public String UserName { get => _UserName; set => _UserName = value; }

        public DateTime StartDate { get => _StartDate; set => _StartDate = value; }

        public Int32 FewSpeedInvoice { get => _FewSpeedInvoice; set => _FewSpeedInvoice = value; }
    }
}
