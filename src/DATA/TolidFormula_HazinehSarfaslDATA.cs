/*
 * Links a TolidFormula to a HazinehSarfasl entry with a decimal HazinehValue, and can carry the
 * linked SarfaslDATA object through TheSarfasl.
 */
namespace BridaRel.DATA
{
    public class TolidFormula_HazinehSarfaslDATA
    {
        #region [ - Public Variables - ]

        private int _TolidFormula_HazinehSarfaslId;
        public int TolidFormula_HazinehSarfaslId
        {
            get { return _TolidFormula_HazinehSarfaslId; }
            set { _TolidFormula_HazinehSarfaslId = value; }
        }

        private int _TolidFormulaId;
        public int TolidFormulaId
        {
            get { return _TolidFormulaId; }
            set { _TolidFormulaId = value; }
        }

        private int _HazinehSarfaslId;
        public int HazinehSarfaslId
        {
            get { return _HazinehSarfaslId; }
            set { _HazinehSarfaslId = value; }
        }

        /// <summary>
        /// TheSarfasl is created lazily: on read, a null field is replaced by a new SarfaslDATA
        /// with default values (id 0, null strings). Reading it therefore never returns null, but
        /// an unset link looks like a record with id 0.
        /// </summary>
        private SarfaslDATA _theSarfasl;
        public SarfaslDATA TheSarfasl
        {
            get
            {
                if (_theSarfasl == null) _theSarfasl = new SarfaslDATA();
                return _theSarfasl;
            }
            set { _theSarfasl = value; }
        }

        private decimal _HazinehValue;
        public decimal HazinehValue
        {
            get { return _HazinehValue; }
            set { _HazinehValue = value; }
        }

        private byte[] _myTimeStamp;
        public byte[] MyTimeStamp
        {
            get { return _myTimeStamp; }
            set { _myTimeStamp = value; }
        }

        #endregion
    }
}
