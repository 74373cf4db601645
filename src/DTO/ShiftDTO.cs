/*
 * Pairs a shift id with its name, both plain settable properties.
 */
using System;
using System.Web;

namespace BridaRel.DTO
{
    public class ShiftDTO
    {
        private Int32 _ShiftId;
        private String _ShiftName;

        public Int32 ShiftId { get => _ShiftId; set => _ShiftId = value; }
        public String ShiftName { get => _ShiftName; set => _ShiftName = value; }
    }
}
