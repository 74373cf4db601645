/*
 * Joins a parent by Invoice_TolidId and an entry by HazinehSarfaslId with a decimal HazinehValue,
 * and can also carry a SarfaslDATA object. The id and the object are set independently, so
 * TheSarfasl stays null unless assigned, even when HazinehSarfaslId is set.
 */
namespace BridaRel.DATA
{
    public class Invoice_TolidHazinehSarfaslDATA
    {
        #region [ - public properties - ]

        private int _Invoice_TolidId;
        public int Invoice_TolidId
        {
            get { return _Invoice_TolidId; }
            set { _Invoice_TolidId = value; }
        }

        private int _HazinehSarfaslId;
        public int HazinehSarfaslId
        {
            get { return _HazinehSarfaslId; }
            set { _HazinehSarfaslId = value; }
        }

        private decimal _HazinehValue;
        public decimal HazinehValue
        {
            get { return _HazinehValue; }
            set { _HazinehValue = value; }
        }

        private SarfaslDATA _TheSarfasl;
        public SarfaslDATA TheSarfasl
        {
            get { return _TheSarfasl; }
            set { _TheSarfasl = value; }
        }
        #endregion
    }
}
