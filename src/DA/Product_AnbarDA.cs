/*
 * Keeps the per-warehouse stock figures in dbo.Product_Anbar. UpdateExistPlus and UpdateExistMinus
 * change the Exist quantity through a SqlCommand the caller supplies. They therefore run on the
 * caller's connection and on any transaction attached to that command, and the connection must
 * already be open. FindAllProduct_Anbar and GetExistOfProduct open their own connections from the
 * stored connection string to list stock rows or to read one quantity.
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
    public class Product_AnbarDA
    {
        private String _ConSTR;
        public Product_AnbarDA()
        {
            // Read once from the "MyConstring" entry; it is used only by the two query methods,
            // since the update methods work on the caller's command.
            _ConSTR =
              ConfigurationManager.ConnectionStrings
                ["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// Adds Few to Exist in one UPDATE, so the change is applied to the value stored at
        /// execution time; for example, Exist 10 with Few 3 becomes 13. In SQL, NULL plus a number
        /// is NULL, so a NULL Exist stays NULL.
        /// </summary>
        public void UpdateExistPlus(int Anbar_Id,int Product_Id ,decimal Few, SqlCommand theCommand)
        {

            theCommand.CommandType = CommandType.Text;
            theCommand.CommandText =
              "update Product_Anbar  set Exist=Exist+@Exist  where AnbarId=@AnbarId AND ProductId=@ProductId ";
            // The command's text and parameters are replaced on each call, so one command can be
            // reused across several update calls.
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@Exist", Few);
            theCommand.Parameters.AddWithValue("@AnbarId", Anbar_Id);
            theCommand.Parameters.AddWithValue("@ProductId", Product_Id);

            // The affected-row count is not used, so when no row matches the AnbarId and ProductId
            // nothing changes and no error is raised.
            theCommand.ExecuteNonQuery();
          }
         
        /// <summary>
        /// Works like UpdateExistPlus but subtracts Few; Exist 10 with Few 3 becomes 7, and the
        /// statement sets no lower bound, so Exist 2 with Few 3 becomes -1.
        /// </summary>
        public void  UpdateExistMinus(int Anbar_Id, int Product_Id ,decimal Few,SqlCommand theCommand)
        {

            theCommand.CommandType = CommandType.Text;
            theCommand.CommandText =
              "update Product_Anbar  set Exist=Exist-@Exist  where AnbarId=@AnbarId AND ProductId=@ProductId ";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@Exist", Few);
            theCommand.Parameters.AddWithValue("@AnbarId", Anbar_Id);
            theCommand.Parameters.AddWithValue("@ProductId", Product_Id);

            theCommand.ExecuteNonQuery();
        }
 
        public List<Product_AnbarDATA> FindAllProduct_Anbar(
         String Criteria)
        {
            List<Product_AnbarDATA> list =
                  new List<Product_AnbarDATA>();
                using (SqlConnection theConnection =
               new SqlConnection(_ConSTR))
                {
                    using (SqlCommand theCommand =
                          new SqlCommand())
                    {
                        theCommand.Connection = theConnection;
                        theCommand.CommandType = CommandType.Text;
                        // The joins to Product and ProductSubGroup add no selected columns. They
                        // let Criteria filter on product and subgroup columns, and they drop stock
                        // rows whose product or subgroup has no matching row.
                        theCommand.CommandText =
                         " SELECT     TOP (100) PERCENT    dbo.Product_Anbar.Product_AnbarID, dbo.Product_Anbar.ProductId,  dbo.Product_Anbar.AnbarId, dbo.Product_Anbar.Exist,dbo.Product_Anbar.FirstExist "+
" FROM         dbo.Product_Anbar INNER JOIN "+
"       dbo.Product ON dbo.Product_Anbar.ProductId = dbo.Product.ProductId INNER JOIN "+
"       dbo.ProductSubGroup ON dbo.Product.ProductSubGroupId = dbo.ProductSubGroup.ProductSubGroupId ";

                        // Criteria is appended after the joins, so it must be a complete clause.
                        // ProductId exists in both Product_Anbar and Product, so a filter on it
                        // has to be qualified, for example dbo.Product_Anbar.ProductId, or SQL
                        // Server reports an ambiguous column.
                        theCommand.CommandText += Criteria;
                        theCommand.Parameters.Clear();


                        try
                        {
                            // Open the data connection.
                            theConnection.Open();
                            using (SqlDataReader theReader =
                                   theCommand.ExecuteReader())
                            {
                                // GetOrdinal falls back to a case-insensitive match, so
                                // "Product_AnbarId" finds the selected Product_AnbarID column.
                                int Product_AnbarIDCol =
                                     theReader.GetOrdinal("Product_AnbarId");
                                int ProductIdCol =
                                          theReader.GetOrdinal("ProductId");
                                int AnbarIdCol =
                                         theReader.GetOrdinal("AnbarId");
                                int ExistCol =
                                         theReader.GetOrdinal("Exist");
                                int FirstExistCol =
                                   theReader.GetOrdinal("FirstExist");
                               
                                while (theReader.Read())
                                {
                                    Product_AnbarDATA theData =
                                      new Product_AnbarDATA();
                                    if (!theReader.IsDBNull(Product_AnbarIDCol))
                                        theData.Product_AnbarId =
                                           Convert.ToInt32(theReader[Product_AnbarIDCol]);
                                    if (!theReader.IsDBNull(ProductIdCol))
                                        theData.ProductId =
                                         Convert.ToInt32(theReader[ProductIdCol]);
                                   if (!theReader.IsDBNull(AnbarIdCol))
                                        theData.AnbarId =
                                      Convert.ToInt32(theReader[AnbarIdCol]);
                                        // Exist and FirstExist are read as decimals, matching the
                                        // decimal Few used by the update methods.
                                        if (!theReader.IsDBNull(ExistCol))
                                        theData.Exist =
                                        Convert.ToDecimal(theReader[ExistCol]);
                                    if (!theReader.IsDBNull(FirstExistCol))
                                        theData.FirstExist =
                                         Convert.ToDecimal(theReader[FirstExistCol]);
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



        /// <summary>
        /// Returns the current Exist quantity of one product in one warehouse.
        /// </summary>
        public decimal GetExistOfProduct(
           int AnbarId, int ProductId)
        {
            decimal theExist = 0;      
             

                using (SqlConnection theConnection =
               new SqlConnection(_ConSTR))
                {
                    using (SqlCommand theCommand =
                          new SqlCommand())
                    {

                        theCommand.Connection = theConnection;
                        theCommand.CommandType = CommandType.Text;
                        
                        theCommand.CommandText =
                         @" SELECT    Exist  " +
                         " FROM         dbo.Product_Anbar   "+
                         " Where (AnbarId=@AnbarId) AND (ProductId=@ProductId) ";



                        theCommand.Parameters.Clear();
                        theCommand.Parameters.AddWithValue("@AnbarId", AnbarId);
                        theCommand.Parameters.AddWithValue("@ProductId", ProductId);

                        try
                        {
                            // Open the data connection.
                            theConnection.Open();
                            // ExecuteScalar returns the first column of the first row, or null
                            // when no row matches. Convert.ToDecimal turns null into 0, so a
                            // missing Product_Anbar row reads as zero stock. A row whose Exist is
                            // NULL comes back as DBNull, which Convert.ToDecimal cannot convert,
                            // so that case throws.
                            object returnObject = theCommand.ExecuteScalar();                               
                            theExist = Convert.ToDecimal(returnObject);

                            
                          }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }
            return theExist;
        }

    }
}
