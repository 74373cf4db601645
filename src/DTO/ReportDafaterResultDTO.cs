/*
 * Carries one row of a report result: an id, number and date, two decimal amounts Bed and Bes, and
 * two comment strings. These are plain get/set properties over private fields, with no validation
 * or computed values.
 */
using System;

namespace BridaRel.DTO
{
    public class ReportDafaterResultDTO
    {
        private Int32 _SanadId;
        private String _SanadNumber;
        /// <summary>
        /// If this is never set, it stays at DateTime.MinValue.
        /// </summary>
        private DateTime _SanadDate;
        private Decimal _Bed;
        private Decimal _Bes;
        private String _CommentLine;
        private String _Comment;

        public Int32 SanadId { get => _SanadId; set => _SanadId = value; }

        public String SanadNumber { get => _SanadNumber; set => _SanadNumber = value; }

        public DateTime SanadDate { get => _SanadDate; set => _SanadDate = value; }

        public Decimal Bed { get => _Bed; set => _Bed = value; }

        public Decimal Bes { get => _Bes; set => _Bes = value; }

        public String CommentLine { get => _CommentLine; set => _CommentLine = value; }

        public String Comment { get => _Comment; set => _Comment = value; }
    }
}
