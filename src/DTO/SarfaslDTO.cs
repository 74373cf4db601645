/*
 * Carries a Sarfasl record: its id, three code strings named Col, Moien and Tafzili, its own code
 * and name, and a decimal Mandeh. All members are plain get/set properties. The strings are null
 * until set, and Mandeh is 0.
 */
using System;

namespace BridaRel.DTO
{
    public class SarfaslDTO
    {
        private Int32 _SarfaslId;
        private String _Col_Code;
        private String _Moien_Code;
        private String _Tafzili_Code;
        private String _SarfaslCode;
        private String _SarfaslName;
        /// <summary>
        /// This is a stored value that a caller assigns; nothing here derives it from other
        /// members.
        /// </summary>
        private Decimal _Mandeh;

        public Int32 SarfaslId { get => _SarfaslId; set => _SarfaslId = value; }
        public String Col_Code { get => _Col_Code; set => _Col_Code = value; }
        public String Moien_Code { get => _Moien_Code; set => _Moien_Code = value; }
        public String Tafzili_Code { get => _Tafzili_Code; set => _Tafzili_Code = value; }
        public String SarfaslCode { get => _SarfaslCode; set => _SarfaslCode = value; }
        public String SarfaslName { get => _SarfaslName; set => _SarfaslName = value; }
        public Decimal Mandeh { get => _Mandeh; set => _Mandeh = value; }
    }
}
