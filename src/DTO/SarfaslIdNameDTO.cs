/*
 * Pairs a Sarfasl id with its name, both plain settable properties.
 */
using System;

namespace BridaRel.DTO
{
    public class SarfaslIdNameDTO
    {
        private Int32 _SarfaslId;
        private String _SarfaslName;

        public Int32 SarfaslId { get => _SarfaslId; set => _SarfaslId = value; }
        public String SarfaslName { get => _SarfaslName; set => _SarfaslName = value; }
    }
}
