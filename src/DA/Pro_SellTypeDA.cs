/*
 * Reads rows of dbo.Pro_SellType into Pro_SellTypeDATA objects. The constructor stores the
 * connection string once. Each FindAllPro_SellType call opens its own connection, appends the
 * caller's Criteria text to a fixed SELECT and maps every returned row, leaving a property at its
 * default where the column is NULL.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using BridaRel.DATA;

namespace BridaRel.DA
{
    public class Pro_SellTypeDA
    {
        private String _ConSTR;
        public Pro_SellTypeDA()
        {
            // The "MyConstring" entry is read at construction; if that entry is absent the indexer
            // yields null and this line throws, so no instance exists without a connection string.
            _ConSTR =
              ConfigurationManager.ConnectionStrings
                ["MyConstring"].ConnectionString;
        }



        public List<Pro_SellTypeDATA> FindAllPro_SellType(
         String Criteria)
        {
            List<Pro_SellTypeDATA> list =
                  new List<Pro_SellTypeDATA>();
                using (SqlConnection theConnection =
               new SqlConnection(_ConSTR))
                {
                    using (SqlCommand theCommand =
                          new SqlCommand())
                    {
                        theCommand.Connection = theConnection;
                        theCommand.CommandType = CommandType.Text;
                        // TOP (100) PERCENT with no ORDER BY returns every row in no guaranteed
                        // order, so any ordering has to come in through Criteria.
                        theCommand.CommandText =
                         " SELECT     TOP (100) PERCENT Pro_SellTypeId, ProductId , SellTypeId , Price   FROM         dbo.Pro_SellType ";

                        // Criteria is appended as-is after the trailing space of the base query,
                        // so it must be a whole clause such as "WHERE ProductId = 5" or an ORDER
                        // BY; an empty or null string leaves the query unfiltered.
                        theCommand.CommandText += Criteria;
                        theCommand.Parameters.Clear();


                        try
                        {
                            // Open the data connection.
                            theConnection.Open();
                            using (SqlDataReader theReader =
                                   theCommand.ExecuteReader())
                            {
                                // Ordinals are looked up once before the loop so each row is read
                                // by index rather than by name.
                                int Pro_SellTypeIDCol =
                                     theReader.GetOrdinal("Pro_SellTypeId");
                                int ProductIdCol =
                                          theReader.GetOrdinal("ProductId");
                                int SellTypeIdCol =
                                         theReader.GetOrdinal("SellTypeId");
                                int PriceCol =
                                   theReader.GetOrdinal("Price");
                              

                                while (theReader.Read())
                                {
                                    Pro_SellTypeDATA theData =
                                      new Pro_SellTypeDATA();
                                    // A NULL column is skipped, so the matching property keeps the
                                    // default Pro_SellTypeDATA gives it.
                                    if (!theReader.IsDBNull(Pro_SellTypeIDCol))
                                        theData.Pro_SellTypeId =
                                           Convert.ToInt32(theReader[Pro_SellTypeIDCol]);
                                    if (!theReader.IsDBNull(ProductIdCol))
                                        theData.ProductId =
                                         Convert.ToInt32(theReader[ProductIdCol]);
                                    if (!theReader.IsDBNull(SellTypeIdCol))
                                        theData.SellTypeId =
                                      Convert.ToInt32(theReader[SellTypeIdCol]);
                                    if (!theReader.IsDBNull(PriceCol))
                                        theData.Price =
                                    Convert.ToDecimal(theReader[PriceCol]);

                                  
                                    list.Add(theData);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Rethrows the original exception unchanged; the using blocks still
                            // dispose the reader, command and connection on the way out.
                            throw;
                        }
                    }
                }
            return list;
        }



    }
}
