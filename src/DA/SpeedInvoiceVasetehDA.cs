/*
 * Deletes every SpeedInvoiceVaseteh row of one speed invoice through a caller-supplied command, so
 * the delete runs inside the caller's open connection and transaction.
 */
using System.Web;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
namespace BridaRel.DA
{
    public class SpeedInvoiceVasetehDA
    {
        string _ConSTR;
        public SpeedInvoiceVasetehDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// Parameters are cleared first because the shared command may still hold those of an
        /// earlier statement. Zero matching rows is not an error.
        /// </summary>
        public void Delete(int SpeedInvoiceId, SqlCommand theCommand)
        {
            theCommand.CommandType = CommandType.Text;
            theCommand.CommandText = "delete  From SpeedInvoiceVaseteh where SpeedInvoiceId=@SpeedInvoiceId";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoiceId);

            theCommand.ExecuteNonQuery();
        }
    }
}
