/*
 * Reads unit-of-measure pricing rows from dbo.Pro_UOM into Pro_UOMDATA objects. Both query methods
 * open and dispose their own connection, using the connection string the constructor stores.
 * FindAllPro_UOM returns every row. GetByProductId_UOMId binds a product and unit as SQL
 * parameters and fills one object from the first row of the result.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using BridaRel.DATA;
using System.Data.SqlTypes;

namespace BridaRel.DA
{
    public class Pro_UOMDA
    {
        private String _ConSTR;
        public Pro_UOMDA()
        {
            // Read once per instance from the "MyConstring" entry; a missing entry makes this line
            // throw, so no instance is built without it.
            _ConSTR =
              ConfigurationManager.ConnectionStrings
                ["MyConstring"].ConnectionString;
        }



        public List<Pro_UOMDATA> FindAllPro_UOM()
        {
            List<Pro_UOMDATA> list =
                  new List<Pro_UOMDATA>();
                using (SqlConnection theConnection =
               new SqlConnection(_ConSTR))
                {
                    using (SqlCommand theCommand =
                          new SqlCommand())
                    {
                        theCommand.Connection = theConnection;
                        theCommand.CommandType = CommandType.Text;
                        // No filter and no ORDER BY, so every row of dbo.Pro_UOM is returned in
                        // unspecified order.
                        theCommand.CommandText =
                         " SELECT     TOP (100) PERCENT Pro_UOMId, ProductId , UOMId , ConvertionFactor , SalePrice, ProductCode, MasrafkonandehPrice,   PercentDiscount  FROM         dbo.Pro_UOM ";

                       
                        theCommand.Parameters.Clear();


                        try
                        {
                            // Open the data connection.
                            theConnection.Open();
                            using (SqlDataReader theReader =
                                   theCommand.ExecuteReader())
                            {
                                // Ordinals are resolved once before the loop so each row is read
                                // by index instead of by name.
                                int Pro_UOMIDCol =
                                     theReader.GetOrdinal("Pro_UOMId");
                                int ProductIdCol =
                                          theReader.GetOrdinal("ProductId");
                                int UOMIdCol =
                                         theReader.GetOrdinal("UOMId");
                                int ConvertionFactorCol =
                                   theReader.GetOrdinal("ConvertionFactor");
                                int SalePriceCol =
                                    theReader.GetOrdinal("SalePrice");
                                int ProductCodeCol =
                                    theReader.GetOrdinal("ProductCode");
                                int MasrafkonandehPriceCol =
                                 theReader.GetOrdinal("MasrafkonandehPrice");
                                int PercentDiscountCol =
                               theReader.GetOrdinal("PercentDiscount");

                                while (theReader.Read())
                                {
                                    Pro_UOMDATA theData =
                                      new Pro_UOMDATA();
                                    if (!theReader.IsDBNull(Pro_UOMIDCol))
                                        theData.Pro_UOMId =
                                           Convert.ToInt32(theReader[Pro_UOMIDCol]);
                                    if (!theReader.IsDBNull(ProductIdCol))
                                        theData.ProductId =
                                          Convert.ToInt32(theReader[ProductIdCol]);
                                    if (!theReader.IsDBNull(UOMIdCol))
                                        theData.UOMId =
                                        Convert.ToInt32(theReader[UOMIdCol]);
                                    // ConvertionFactor, SalePrice, MasrafkonandehPrice and
                                    // PercentDiscount go through Convert.ToDecimal, so any numeric
                                    // column type convertible to decimal is accepted; a NULL
                                    // leaves the property at its default.
                                    if (!theReader.IsDBNull(ConvertionFactorCol))
                                        theData.ConvertionFactor =
                                      Convert.ToDecimal(theReader[ConvertionFactorCol]);
                                    if (!theReader.IsDBNull(SalePriceCol))
                                        theData.SalePrice =
                                      Convert.ToDecimal(theReader[SalePriceCol]);
                                    // ProductCode is taken with ToString, so a text or numeric
                                    // column both arrive as a string.
                                    if (!theReader.IsDBNull(ProductCodeCol))
                                        theData.ProductCode =
                                      theReader[ProductCodeCol].ToString();
                                    if (!theReader.IsDBNull(MasrafkonandehPriceCol))
                                        theData.MasrafkonandehPrice =
                                     Convert.ToDecimal(theReader[MasrafkonandehPriceCol]);
                                    if (!theReader.IsDBNull(PercentDiscountCol))
                                        theData.PercentDiscount =
                                    Convert.ToDecimal(theReader[PercentDiscountCol]);
                                   
                                    // One object is added per row, so the list is empty when the
                                    // table has no rows.
                                    list.Add(theData);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }
            return list;
        }
        public Pro_UOMDATA GetByProductId_UOMId(
           int Product_Id ,int UOM_Id)
        {
            // The result object is created before the query runs, so the method has an instance to
            // fill and return.
            Pro_UOMDATA theData =
                    new Pro_UOMDATA();

                using (SqlConnection theConnection =
               new SqlConnection(_ConSTR))
                {
                    using (SqlCommand theCommand =
                          new SqlCommand())
                    {

                        theCommand.Connection = theConnection;
                        theCommand.CommandType = CommandType.Text;
                        // The column order here differs from FindAllPro_UOM, which does not matter
                        // because every column is located by name through GetOrdinal.
                        theCommand.CommandText = "SELECT     Pro_UOMId,  ProductId, UOMId, ConvertionFactor ,SalePrice,ProductCode,PercentDiscount,  MasrafkonandehPrice  FROM         dbo.Pro_UOM where ProductId=@ProductId and UOMId=@UOMId";
                        theCommand.Parameters.Clear();
                        // AddWithValue infers the SQL int type from the C# int arguments.
                        theCommand.Parameters.AddWithValue("@ProductId", Product_Id);
                       
                        theCommand.Parameters.AddWithValue("@UOMId", UOM_Id);
                        try
                        {
                            // Open the data connection.
                            theConnection.Open();
                            using (SqlDataReader theReader =
              theCommand.ExecuteReader())
                            {
                                try
                                {
                                   
                                    // Only the first result row is read; if several rows share the
                                    // same ProductId and UOMId, the remaining ones are ignored.
                                    theReader.Read();


                                 // GetOrdinal depends only on the result's column schema, so
                                 // calling it after Read finds the same positions as calling it
                                 // before.
                                 int Pro_UOMIDCol =
                                      theReader.GetOrdinal("Pro_UOMId");
                                 int ProductIdCol =
                                 theReader.GetOrdinal("ProductId");
                                    int UOMIdCol =
                                   theReader.GetOrdinal("UOMId");
                                    int ConvertionFactorCol =
                                   theReader.GetOrdinal("ConvertionFactor");
                                    int SalePriceCol =
                                   theReader.GetOrdinal("SalePrice");
                                    int ProductCodeCol =
                                  theReader.GetOrdinal("ProductCode");
                                    int PercentDiscountCol =
                                  theReader.GetOrdinal("PercentDiscount");
                                     int MasrafkonandehPriceCol =
                                  theReader.GetOrdinal("MasrafkonandehPrice");
                               
                                   
                                    // Pro_UOMId is unboxed with a direct (Int32) cast rather than
                                    // Convert.ToInt32, so the column has to come back as a SQL
                                    // int; a bigint or decimal value would not cast.
                                    if (!theReader.IsDBNull(Pro_UOMIDCol))
                                        theData.Pro_UOMId =
                                           (Int32)(theReader[Pro_UOMIDCol]);
                                    // ProductId and UOMId are copied from the arguments; they
                                    // equal the row's values because the WHERE clause matched on
                                    // exactly these two.
                                    theData.ProductId =
                                          Product_Id;
                                    theData.UOMId =
                                              UOM_Id;


                                    

                                    if (!theReader.IsDBNull(ConvertionFactorCol))
                                        theData.ConvertionFactor =
                                      Convert.ToDecimal(theReader[ConvertionFactorCol]);
                                    if (!theReader.IsDBNull(SalePriceCol))
                                        theData.SalePrice =
                                      Convert.ToDecimal(theReader[SalePriceCol]);
                                    // Convert.ToString is used here where FindAllPro_UOM calls
                                    // ToString; for a non-NULL value both give the same text.
                                    if (!theReader.IsDBNull(ProductCodeCol))
                                        theData.ProductCode =
                                      Convert.ToString(theReader[ProductCodeCol]);
                                    if (!theReader.IsDBNull(PercentDiscountCol))
                                        theData.PercentDiscount =
                                     Convert.ToDecimal(theReader[PercentDiscountCol]);
                                    if (!theReader.IsDBNull(MasrafkonandehPriceCol))
                                        theData.MasrafkonandehPrice =
                                    Convert.ToDecimal(theReader[MasrafkonandehPriceCol]);

                                   
                                }
                                catch(Exception)
                                {
                                    
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Rethrows connection or execution errors unchanged; the using blocks
                            // still close the connection.
                            throw;
                        }
                    }
                }
            return theData;
        }
       
    }
}
