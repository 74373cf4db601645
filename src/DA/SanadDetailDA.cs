/*
 * Runs the stored procedure InsertToSanadDetail to add one SanadDetail row, using a SqlCommand the
 * caller supplies. The caller therefore owns the connection, any transaction and the command's
 * lifetime, and the connection string read in the constructor plays no part in Insert.
 */
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using BridaRel.DATA;
 

namespace BridaRel.DA
{
    public class SanadDetailDA
    {
        private string _ConSTR;

        public SanadDetailDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }
        /// <summary>
        /// The command's connection must already be open. Clear removes parameters left from an
        /// earlier use, so one command can insert several lines in turn. ExpenseCenterId is always
        /// sent as 0.
        /// </summary>
        public void Insert(SanadDetailsDATA SanadDetail_Data, SqlCommand theCommand)
        {
            theCommand.CommandType = CommandType.StoredProcedure;
            theCommand.CommandText = "InsertToSanadDetail";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@SanadId", SanadDetail_Data.SanadId);
            theCommand.Parameters.AddWithValue("@Col_Code", SanadDetail_Data.Col_Code);
            theCommand.Parameters.AddWithValue("@Moien_Code", SanadDetail_Data.Moien_Code);
            theCommand.Parameters.AddWithValue("@Tafzili_Code", SanadDetail_Data.Tafzili_Code);
            theCommand.Parameters.AddWithValue("@CommentLine", SanadDetail_Data.CommentLine);
            theCommand.Parameters.AddWithValue("@Bed", SanadDetail_Data.Bed);
            theCommand.Parameters.AddWithValue("@Bes", SanadDetail_Data.Bes);
            theCommand.Parameters.AddWithValue("@TypeLine", SanadDetail_Data.TypeLine);
            theCommand.Parameters.AddWithValue("@ExpenseCenterId", 0);
            theCommand.ExecuteNonQuery();
        }

    }
}
