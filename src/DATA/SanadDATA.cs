/*
 * Holds a header with two numbers, a date, a free-text time, a comment, several flags and integer
 * codes, together with a list of SanadDetailsDATA lines. The list getter creates an empty list on
 * first read, so details can be added to a fresh instance without setting the list first. No
 * property checks or derives a value, so the header never sums or validates its details.
 */
using System;
using System.Collections.Generic;

namespace BridaRel.DATA
{
    public class SanadDATA
    {
        #region [ - public properties - ]

        private int _SanadId;
        public int SanadId
        {
            get { return _SanadId; }
            set { _SanadId = value; }
        }

        /// <summary>
        /// SanadNumber1, SanadNumber2 and AtfNumber are independent integers; the class neither
        /// assigns nor increments them, so a new instance has all three at 0.
        /// </summary>
        private int _SanadNumber1;
        public int SanadNumber1
        {
            get { return _SanadNumber1; }
            set { _SanadNumber1 = value; }
        }

        private int _SanadNumber2;
        public int SanadNumber2
        {
            get { return _SanadNumber2; }
            set { _SanadNumber2 = value; }
        }

        /// <summary>
        /// Reads as DateTime.MinValue when unset; SanadTime is separate text that is never parsed
        /// into this date.
        /// </summary>
        private DateTime _SanadDate;
        public DateTime SanadDate
        {
            get { return _SanadDate; }
            set { _SanadDate = value; }
        }

        private string _SanadTime;
        public string SanadTime
        {
            get { return _SanadTime; }
            set { _SanadTime = value; }
        }

        private string _Comment;
        public string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }

        /// <summary>
        /// End_Save, SaveFromInvoice and SaveFromAuto are separate flags with no rule tying them,
        /// so more than one can be true at once.
        /// </summary>
        private bool _End_Save;
        public bool End_Save
        {
            get { return _End_Save; }
            set { _End_Save = value; }
        }

        private bool _SaveFromInvoice;
        public bool SaveFromInvoice
        {
            get { return _SaveFromInvoice; }
            set { _SaveFromInvoice = value; }
        }

        private bool _SaveFromAuto;
        public bool SaveFromAuto
        {
            get { return _SaveFromAuto; }
            set { _SaveFromAuto = value; }
        }

        private int _UserId;
        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        private int _StatusId;
        public int StatusId
        {
            get { return _StatusId; }
            set { _StatusId = value; }
        }

        /// <summary>
        /// An integer code with no range check; zero is its unassigned value.
        /// </summary>
        private int _SanadType;
        public int SanadType
        {
            get { return _SanadType; }
            set { _SanadType = value; }
        }

        private int _VasetehId;
        public int VasetehId
        {
            get { return _VasetehId; }
            set { _VasetehId = value; }
        }

        private int _AtfNumber;
        public int AtfNumber
        {
            get { return _AtfNumber; }
            set { _AtfNumber = value; }
        }

        private IList<SanadDetailsDATA> _SanadDetails;
        public IList<SanadDetailsDATA> SanadDetails
        {
            get
            {
                // A null assigned through the setter is replaced by a new empty list on the next
                // read, so SanadDetails never reads as null.
                if (_SanadDetails == null) _SanadDetails = new List<SanadDetailsDATA>();
                return _SanadDetails;
            }
            set { _SanadDetails = value; }
        }
        #endregion
    }
}
