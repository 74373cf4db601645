/*
 * Writes one Invoice_TolidHazinehSarfasl row linking a Hazineh line to an Invoice_Tolid header.
 * Insert runs on the SqlCommand passed in, resetting its type, text and parameters, so it uses the
 * caller's open connection and transaction; Invoice_TolidDA.Insert calls it once per line after
 * setting Invoice_TolidId.
 */
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace BridaRel.DA
{
    public class Invoice_TolidHazinehSarfaslDA
    {

        private string _ConSTR;

        public Invoice_TolidHazinehSarfaslDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }



        /// <summary>
        /// theCommand must already carry an open connection; ItemData.Invoice_TolidId must be set
        /// beforehand, as it is written exactly as given.
        /// </summary>
        public void Insert(BridaRel.DATA.Invoice_TolidHazinehSarfaslDATA ItemData, SqlCommand theCommand)
        {
            theCommand.CommandType = CommandType.Text;
            theCommand.CommandText = "Insert Into Invoice_TolidHazinehSarfasl " +
                " (Invoice_TolidId,HazinehSarfaslId,HazinehValue) " +
                " values " +
                " (@Invoice_TolidId,@HazinehSarfaslId,@HazinehValue) ";

            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@Invoice_TolidId", ItemData.Invoice_TolidId);
            theCommand.Parameters.AddWithValue("@HazinehSarfaslId", ItemData.HazinehSarfaslId);
            theCommand.Parameters.AddWithValue("@HazinehValue", ItemData.HazinehValue);

            
            theCommand.ExecuteNonQuery();
        }



    }

}
