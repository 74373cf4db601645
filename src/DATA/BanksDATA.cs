/*
 * Holds one bank's id and name as plain properties, with no validation; the name is null until
 * set.
 */
using System.Web;

namespace BridaRel.DATA
{
    public class BanksDATA
    {
        int _BankId;
        string _BankName;

        public int BankId
        {
            get { return _BankId; }
            set { _BankId = value; }
        }

        public string BankName
        {
            get { return _BankName; }
            set { _BankName = value; }
        }
    }
}
