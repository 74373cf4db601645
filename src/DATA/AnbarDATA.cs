/*
 * Holds one Anbar record as plain get/set properties.
 */
using System.Web;

namespace BridaRel.DATA
{
    public class AnbarDATA
    {
        int _AnbarId;
        string _AnbarName;
        string _Description;
        string _AnbarAddress;

        public int AnbarId
        {
            get { return _AnbarId; }
            set { _AnbarId = value; }
        }

        public string AnbarName
        {
            get { return _AnbarName; }
            set { _AnbarName = value; }
        }
      
        /// <summary>
        /// Description and AnbarAddress never return null: the getter replaces a null field with an
        /// empty string and stores it, so callers can use the value without a null check.
        /// </summary>
        public string Description
        {
            get { if (_Description == null) _Description = ""; return _Description; }
            set { _Description = value; }
        }

        public string AnbarAddress
        {
            get { if (_AnbarAddress == null) _AnbarAddress = ""; return _AnbarAddress; }
            set { _AnbarAddress = value; }
        }
    }
}
