/*
 * Inserts one Invoice_TolidItem row through the InsertToInvoice_TolidItem stored procedure. Insert
 * borrows the caller's SqlCommand, switching it to StoredProcedure and replacing its parameters,
 * so the row is written inside whatever connection and transaction the caller set;
 * Invoice_TolidDA.Insert calls it for each item before adjusting stock.
 */
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace BridaRel.DA
{
    public class Invoice_TolidItemDA
    {

        private string _ConSTR;

        public Invoice_TolidItemDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }



        /// <summary>
        /// Invoice_TolidId must already be set on ItemData; Few, FewInUOM and the UOM ids are
        /// passed through as given, with no unit conversion done here.
        /// </summary>
        public void Insert(BridaRel.DATA.Invoice_TolidItemDATA ItemData, SqlCommand theCommand)
        {
            theCommand.CommandType = CommandType.StoredProcedure;
            theCommand.CommandText = "InsertToInvoice_TolidItem";

            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@Invoice_TolidId", ItemData.Invoice_TolidId);
            theCommand.Parameters.AddWithValue("@AnbarId", ItemData.AnbarId);
            theCommand.Parameters.AddWithValue("@ProductId", ItemData.ProductId);
            theCommand.Parameters.AddWithValue("@ProductCode", ItemData.ProductCode);
            theCommand.Parameters.AddWithValue("@UOMId", ItemData.UOMId);
            theCommand.Parameters.AddWithValue("@BaseUOMId", ItemData.BaseUOMId);
            theCommand.Parameters.AddWithValue("@FewInUOM", ItemData.FewInUOM);
            theCommand.Parameters.AddWithValue("@Few", ItemData.Few);
            theCommand.Parameters.AddWithValue("@AvePurchasePrice", ItemData.AvePurchasePrice);
            theCommand.Parameters.AddWithValue("@Description", ItemData.Description);

            theCommand.ExecuteNonQuery();
        }

    }


}
