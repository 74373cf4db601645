/*
 * Reads products and updates purchase prices in SQL Server. UpdatePurchasePrice works on a
 * caller's SqlCommand, so it can join a transaction such as the one in Invoice_TolidDA.Insert.
 * FindAllProduct opens its own connection and runs a joined SELECT extended by caller-supplied
 * SQL. It maps each row to a ProductDATA.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace BridaRel.DA
{
    public class ProductDA
    {
        private string _ConSTR;

        public ProductDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }


        /// <summary>
        /// Overwrites PurchasePrice, not AvePurchasePrice, for one product on the caller's open
        /// command; resetting CommandType and clearing parameters discards whatever the previous
        /// step left on the shared command. A ProductId that matches no row updates nothing and
        /// raises no error.
        /// </summary>
        public void UpdatePurchasePrice(int Product_Id, decimal NewPrice,SqlCommand theCommand)
        {
          
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = "update Product  set PurchasePrice=@PurchasePrice  where  ProductId=@ProductId ";
                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@PurchasePrice", NewPrice);
                    theCommand.Parameters.AddWithValue("@ProductId", Product_Id);
                    theCommand.ExecuteNonQuery();

        }



        /// <summary>
        /// The inner joins keep only products that have a ProductSubGroup and at least one
        /// Product_Anbar row. A product with several Product_Anbar rows comes back once per row:
        /// two such rows give two identical ProductDATA entries unless Criteria filters on
        /// dbo.Product_Anbar.
        /// </summary>
        public List<BridaRel.DATA.ProductDATA> FindAllProduct(string Criteria)
        {
            List<BridaRel.DATA.ProductDATA> theResult = new List<BridaRel.DATA.ProductDATA>();
            using (SqlConnection myConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = myConnection;
                    theCommand.CommandType = CommandType.Text;
                    // Every selected column is qualified with dbo.Product, so AnbarId comes from
                    // Product rather than Product_Anbar; Criteria may still refer to columns of
                    // all three joined tables.
                    theCommand.CommandText = " SELECT     TOP (100) PERCENT dbo.Product.ProductId, dbo.Product.AnbarId ,  dbo.Product.ProductSubGroupId , dbo.Product.UOMId,  dbo.Product.ProductCode, dbo.Product.ProductName,  dbo.Product.AvePurchasePrice, dbo.Product.PurchasePrice, dbo.Product.SalePrice, dbo.Product.IsActive, dbo.Product.Model, dbo.Product.P_Country , dbo.Product.Description, dbo.Product.LastSalePrice, dbo.Product.Include_MaliatAvarez, dbo.Product.Maliat, dbo.Product.Avarez, dbo.Product.PercentDiscount, dbo.Product.PhiTamamShodehAfterMaliatAvarez, dbo.Product.MasrafkonandehPrice  FROM         dbo.Product INNER JOIN " +
                                "dbo.ProductSubGroup ON dbo.Product.ProductSubGroupId = dbo.ProductSubGroup.ProductSubGroupId  INNER JOIN " +
                                "dbo.Product_Anbar ON dbo.Product.ProductId = dbo.Product_Anbar.ProductId ";
                    // Appended verbatim after the last join, so Criteria may be empty or begin
                    // with WHERE or ORDER BY.
                    theCommand.CommandText += Criteria;


                    theCommand.Parameters.Clear();
                    try
                    {
                        myConnection.Open();
                        using (SqlDataReader reader = theCommand.ExecuteReader())
                        {
                            // Ordinals are looked up once before reading; a column renamed in the
                            // SELECT must be renamed here too, or GetOrdinal throws.
                            int cmdProductId = reader.GetOrdinal("ProductId");
                            int cmdAnbarId = reader.GetOrdinal("AnbarId");
                            int cmdProductSubGroupId = reader.GetOrdinal("ProductSubGroupId");
                            int cmdUOMId = reader.GetOrdinal("UOMId");
                            int cmdProductCode = reader.GetOrdinal("ProductCode");
                            int cmdProductName = reader.GetOrdinal("ProductName");
                            int cmdAvePurchasePrice = reader.GetOrdinal("AvePurchasePrice");
                            int cmdPurchasePrice = reader.GetOrdinal("PurchasePrice");
                            int cmdSalePrice = reader.GetOrdinal("SalePrice");
                            int cmdIsActive = reader.GetOrdinal("IsActive");
                            int cmdModel = reader.GetOrdinal("Model");
                            int cmdP_Country = reader.GetOrdinal("P_Country");
                            int cmdDescription = reader.GetOrdinal("Description");
                            int cmdLastSalePrice = reader.GetOrdinal("LastSalePrice");

                            int cmdInclude_MaliatAvarez = reader.GetOrdinal("Include_MaliatAvarez");
                            int cmdMaliat = reader.GetOrdinal("Maliat");
                            int cmdAvarez = reader.GetOrdinal("Avarez");
                            int cmdPercentDiscount = reader.GetOrdinal("PercentDiscount");
                            int cmdPhiTamamShodehAfterMaliatAvarez = reader.GetOrdinal("PhiTamamShodehAfterMaliatAvarez");
                            int cmdMasrafkonandehPrice = reader.GetOrdinal("MasrafkonandehPrice");

                            // A NULL column leaves its property at whatever a new ProductDATA
                            // holds; flags go through Convert.ToBoolean and every price, tax and
                            // discount column through Convert.ToDecimal.
                            while (reader.Read())
                            {
                                BridaRel.DATA.ProductDATA theData = new BridaRel.DATA.ProductDATA();
                                if (!reader.IsDBNull(cmdProductId)) theData.ProductId = Convert.ToInt32(reader[cmdProductId]);
                                if (!reader.IsDBNull(cmdAnbarId)) theData.AnbarId = Convert.ToInt32(reader[cmdAnbarId]);
                                if (!reader.IsDBNull(cmdProductSubGroupId)) theData.ProductSubGroupId = Convert.ToInt32(reader[cmdProductSubGroupId]);
                                if (!reader.IsDBNull(cmdUOMId)) theData.UOMId = Convert.ToInt32(reader[cmdUOMId]);
                                if (!reader.IsDBNull(cmdProductCode)) theData.ProductCode = (reader[cmdProductCode]).ToString();
                                if (!reader.IsDBNull(cmdProductName)) theData.ProductName = (reader[cmdProductName]).ToString();
                                if (!reader.IsDBNull(cmdAvePurchasePrice)) theData.AvePurchasePrice = Convert.ToDecimal(reader[cmdAvePurchasePrice]);
                                if (!reader.IsDBNull(cmdPurchasePrice)) theData.PurchasePrice = Convert.ToDecimal(reader[cmdPurchasePrice]);
                                if (!reader.IsDBNull(cmdSalePrice)) theData.SalePrice = Convert.ToDecimal(reader[cmdSalePrice]);
                                if (!reader.IsDBNull(cmdIsActive)) theData.IsActive = Convert.ToBoolean(reader[cmdIsActive]);
                                if (!reader.IsDBNull(cmdModel)) theData.Model = (reader[cmdModel]).ToString();
                                if (!reader.IsDBNull(cmdP_Country)) theData.P_Country = (reader[cmdP_Country]).ToString();
                                if (!reader.IsDBNull(cmdDescription)) theData.Description = (reader[cmdDescription]).ToString();
                                if (!reader.IsDBNull(cmdLastSalePrice)) theData.LastSalePrice = Convert.ToDecimal(reader[cmdLastSalePrice]);

                                if (!reader.IsDBNull(cmdInclude_MaliatAvarez)) theData.Include_MaliatAvarez = Convert.ToBoolean(reader[cmdInclude_MaliatAvarez]);
                                if (!reader.IsDBNull(cmdMaliat)) theData.Maliat = Convert.ToDecimal(reader[cmdMaliat]);
                                if (!reader.IsDBNull(cmdAvarez)) theData.Avarez = Convert.ToDecimal(reader[cmdAvarez]);
                                if (!reader.IsDBNull(cmdPercentDiscount)) theData.PercentDiscount = Convert.ToDecimal(reader[cmdPercentDiscount]);
                                if (!reader.IsDBNull(cmdPhiTamamShodehAfterMaliatAvarez)) theData.PhiTamamShodehAfterMaliatAvarez = Convert.ToDecimal(reader[cmdPhiTamamShodehAfterMaliatAvarez]);
                                if (!reader.IsDBNull(cmdMasrafkonandehPrice)) theData.MasrafkonandehPrice = Convert.ToDecimal(reader[cmdMasrafkonandehPrice]);
                                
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
            // An empty list, not null, is returned when no row matches.
            return theResult;
        }



    }
}
