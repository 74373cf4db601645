/*
 * Pairs a product subgroup id with a MainSub string, both plain settable properties.
 */
using System;
using System.Web;

namespace BridaRel.DTO
{
    public class SubMainDTO
    {
        private Int32 _ProductSubGroupId;
        private String _MainSub;

        public int ProductSubGroupId { get => _ProductSubGroupId; set => _ProductSubGroupId = value; }

        public string MainSub { get => _MainSub; set => _MainSub = value; }
    }
}
