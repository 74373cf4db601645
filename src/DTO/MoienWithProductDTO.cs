/*
 * Extends the Moien line shape with product detail (Few, Price and TextInvoiceTitle) for
 * Service1.GetCustomerMoienWithProduct. It repeats the MoienDTO members instead of inheriting from
 * that class, so a member added to one is not in the other and both must be edited together.
 * XmlSerializer turns each public read-write property into an XML element for the web method's
 * callers.
 */
namespace BridaRel.DTO
{
    public class MoienWithProductDTO
    {
        #region Private Members
        int _SanadId;
        string _SanadNumber;
        /// <summary>
        /// SanadDate stays a string as in MoienDTO, and neither class parses or checks it.
        /// </summary>
        string _SanadDate;
        string _Comment;
        string _CommentLine;
        decimal _Bed;
        decimal _Bes;
        decimal _Mandeh;
        /// <summary>
        /// As in MoienDTO, AbsMandeh is stored on its own and is not derived from Mandeh.
        /// </summary>
        decimal _AbsMandeh;
        string _Tashkhis;
        /// <summary>
        /// Few and Price are stored apart; no line total is computed here, and both default to 0
        /// when the filler leaves them unset.
        /// </summary>
        decimal _Few;
        decimal _Price;
        string _TextInvoiceTitle;
        string _TypeLine;
        #endregion Private Members

        #region Public Members
        public int SanadId
        {
            get { return _SanadId; }
            set { _SanadId = value; }
        }

        public string SanadNumber
        {
            get { return _SanadNumber; }
            set { _SanadNumber = value; }
        }

        public string SanadDate
        {
            get { return _SanadDate; }
            set { _SanadDate = value; }
        }

        public string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }

        public string CommentLine
        {
            get { return _CommentLine; }
            set { _CommentLine = value; }
        }

        public decimal Bed
        {
            get { return _Bed; }
            set { _Bed = value; }
        }

        public decimal Bes
        {
            get { return _Bes; }
            set { _Bes = value; }
        }

        public decimal Mandeh
        {
            get { return _Mandeh; }
            set { _Mandeh = value; }
        }
        public decimal AbsMandeh
        {
            get { return _AbsMandeh; }
            set { _AbsMandeh = value; }
        }

        public string Tashkhis
        {
            get { return _Tashkhis; }
            set { _Tashkhis = value; }
        }

        public decimal Few
        {
            get { return _Few; }
            set { _Few = value; }
        }
        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; }
        }
        public string TextInvoiceTitle
        {
            get { return _TextInvoiceTitle; }
            set { _TextInvoiceTitle = value; }
        }
        public string TypeLine
        {
            get { return _TypeLine; }
            set { _TypeLine = value; }
        }


        #endregion Public Members



    }
}
