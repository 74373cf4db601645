/*
 * Loads ProductCodes rows into ProductCodesDATA objects. FindAllProductCodes appends the caller's
 * Criteria text straight after its base SELECT, runs the query on its own connection and maps each
 * row in turn, leaving a property untouched when its column is NULL.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace BridaRel.DA
{
    public class ProductCodesDA
    {
        private string _ConSTR;


        public ProductCodesDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }


        /// <summary>
        /// Criteria is appended verbatim after "dbo.ProductCodes ", so it must be valid SQL such as
        /// "WHERE ProductId = 5 ORDER BY ProductCode"; an empty string returns every row, and no
        /// match gives an empty list.
        /// </summary>
        public List<BridaRel.DATA.ProductCodesDATA> FindAllProductCodes(string Criteria)
        {
            List<BridaRel.DATA.ProductCodesDATA> theResult = new List<BridaRel.DATA.ProductCodesDATA>();
            using (SqlConnection myConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = myConnection;
                    theCommand.CommandType = CommandType.Text;
                    // TOP (100) PERCENT keeps every row.
                    theCommand.CommandText = " SELECT     TOP (100) PERCENT ProductCodeId, ProductId , AnbarId , ProductCode  FROM         dbo.ProductCodes ";
                    theCommand.CommandText += Criteria;


                    theCommand.Parameters.Clear();
                    try
                    {
                        myConnection.Open();
                        using (SqlDataReader reader = theCommand.ExecuteReader())
                        {
                            // Ordinals are resolved once before the loop; if a column named here
                            // is missing from the result, GetOrdinal throws
                            // IndexOutOfRangeException.
                            int cmdProductCodeId = reader.GetOrdinal("ProductCodeId");
                            int cmdAnbarId = reader.GetOrdinal("AnbarId");
                            int cmdProductId = reader.GetOrdinal("ProductId");
                            int cmdProductCode = reader.GetOrdinal("ProductCode");

                            while (reader.Read())
                            {
                                BridaRel.DATA.ProductCodesDATA theData = new BridaRel.DATA.ProductCodesDATA();
                                if (!reader.IsDBNull(cmdProductCodeId)) theData.ProductCodeId = Convert.ToInt32(reader[cmdProductCodeId]);
                                if (!reader.IsDBNull(cmdAnbarId)) theData.AnbarId = Convert.ToInt32(reader[cmdAnbarId]);
                                if (!reader.IsDBNull(cmdProductId)) theData.ProductId = Convert.ToInt32(reader[cmdProductId]);
                                if (!reader.IsDBNull(cmdProductCode)) theData.ProductCode = (reader[cmdProductCode]).ToString();
                                
                                theResult.Add(theData);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        throw;
                    }
                }
            }
            return theResult;
        }
    }
}
