/*
 * Deletes every SpeedInvoiceAdjustment row for a SpeedInvoiceId through the caller's command, so
 * the delete runs on the caller's open connection and within any transaction the caller has set
 * up.
 */
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
 
 
namespace BridaRel.DA
{
    public class SpeedInvoiceAdjustmentDA
    {
        private string _ConSTR;

        public SpeedInvoiceAdjustmentDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }
        public void Delete(int SpeedInvoice_Id, SqlCommand theCommand)
        {
            theCommand.CommandType = CommandType.Text;
            theCommand.CommandText = "delete from SpeedInvoiceAdjustment where SpeedInvoiceId=@SpeedInvoiceId";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoice_Id);
            theCommand.ExecuteNonQuery();
        }
    }
}
