/*
 * Carries one invoice row for a Vaseteh view: invoice id and date, customer and Vaseteh names, a
 * decimal FNesieh, Vaseteh, region and user ids, a region name, a HazinehPeik amount and an
 * IsSelect flag. All are plain get/set properties.
 */
using System;

namespace BridaRel.DTO
{
    public class VasetehOuterStatusDTO
    {
        private Int32 _SpeedInvoiceId;
        private DateTime _StartDate;
        private String _CustomerName;
        private String _VasetehName;
        private Decimal _FNesieh;
        private Int32 _VasetehId;
        private Int32 _RegionId;
        private String _RegionName;
        private Decimal _HazinehPeik;
        private Int32 _UserId;
        /// <summary>
        /// This is an ordinary settable flag, false by default; nothing in the class sets it from
        /// the other fields.
        /// </summary>
        private Boolean _IsSelect;

        public Int32 SpeedInvoiceId { get => _SpeedInvoiceId; set => _SpeedInvoiceId = value; }

        public DateTime StartDate { get => _StartDate; set => _StartDate = value; }

        public String CustomerName { get => _CustomerName; set => _CustomerName = value; }

        public String VasetehName { get => _VasetehName; set => _VasetehName = value; }

        public Decimal FNesieh { get => _FNesieh; set => _FNesieh = value; }

        public Int32 VasetehId { get => _VasetehId; set => _VasetehId = value; }

        public Int32 RegionId { get => _RegionId; set => _RegionId = value; }

        public String RegionName { get => _RegionName; set => _RegionName = value; }

        public Decimal HazinehPeik { get => _HazinehPeik; set => _HazinehPeik = value; }

        public Int32 UserId { get => _UserId; set => _UserId = value; }

        public Boolean IsSelect { get => _IsSelect; set => _IsSelect = value; }
    }
}
