/*
 * Looks up the InvoiceId stored on the SanadIndex row for a given SanadId, opening a fresh
 * connection from the "MyConstring" connection string on each call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
 
namespace BridaRel.DA
{
    public class SanadIndexDA
    {
        private string _ConSTR = "";

        public SanadIndexDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }


        /// <summary>
        /// The result comes from the first row read. If no row matches, Read returns false and
        /// reading the column throws. A DBNull InvoiceId also throws when converted to int. The
        /// inner catch turns both cases into 0, so 0 means "no usable InvoiceId".
        /// </summary>
        public int FindInvoiceIdFromSanadId(int Sanad_Id)
        {

            int TempInvoiceId = 0;

            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;


                    theCommand.CommandText = " Select InvoiceId" +
                                             " From SanadIndex " +
                                             " where  SanadId=@SanadId";


                    theCommand.Parameters.Clear();

                    theCommand.Parameters.AddWithValue("@SanadId", Sanad_Id);

                    try
                    {
                        theConnection.Open();
                        // Retrieving the Data
                        using (SqlDataReader theReader = theCommand.ExecuteReader())
                        {
                            try
                            {
                                theReader.Read();
                                TempInvoiceId = Convert.ToInt32(theReader["InvoiceId"]);

                            }
                            catch (Exception ex)
                            {
                                TempInvoiceId = 0;
                            }
                            return TempInvoiceId;

                        }

                    }
                    catch (Exception ex)
                    {
                        // Failures while opening the connection or running the query reach the
                        // caller. Only failures while reading the value become 0.
                        throw;
                    }

                }

            }
            return TempInvoiceId;

        }

     
        

    }
}
