/*
 * Holds four decimal totals as independent settable values; the class computes none of them, so
 * whoever fills it must supply each sum, and an unset total reads as zero.
 */
namespace BridaRel.DATA
{
    public class ForoshResultDATA
    {
        #region [ - public properties - ]

        private decimal _TotalSumFew;
        public decimal TotalSumFew
        {
            get { return _TotalSumFew; }
            set { _TotalSumFew = value; }
        }

        private decimal _SumTotalPrice;
        public decimal SumTotalPrice
        {
            get { return _SumTotalPrice; }
            set { _SumTotalPrice = value; }
        }

        /// <summary>
        /// Kept separately from SumTotalPrice and SumTakhfifSatri; no subtraction or addition
        /// between them happens here.
        /// </summary>
        private decimal _SumNakhalesTotalPrice;
        public decimal SumNakhalesTotalPrice
        {
            get { return _SumNakhalesTotalPrice; }
            set { _SumNakhalesTotalPrice = value; }
        }

        private decimal _SumTakhfifSatri;
        public decimal SumTakhfifSatri
        {
            get { return _SumTakhfifSatri; }
            set { _SumTakhfifSatri = value; }
        }
        #endregion
    }
}
