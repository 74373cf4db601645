/*
 * Reads and deletes speed-invoice item rows in SQL Server and maps result rows to
 * SpeedInvoiceItemDTO objects. Each finder method builds its own connection from the connection
 * string read in the constructor, opens it, reads through a SqlDataReader and releases everything
 * through using blocks. Delete instead runs on a command the caller supplies, so it shares that
 * caller's open connection and any transaction. Both finders fill the same seven DTO fields. One
 * reads the raw item rows of a single invoice. The other groups and sums rows across the invoices
 * chosen by a filter the caller builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
namespace BridaRel.DA
{
    public class SpeedInvoiceItemDA
    {
        /// <summary>
        /// Set once in the constructor. Construction throws if the "MyConstring" entry is missing
        /// from configuration, because the indexer then returns null and .ConnectionString is read
        /// from it.
        /// </summary>
        string _ConSTR;
        public SpeedInvoiceItemDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// Removes every item of one invoice through the caller's command. That command must
        /// already carry an open connection and any transaction, because this method neither opens
        /// nor closes it. Zero matching rows is not an error.
        /// </summary>
        public void Delete(int SpeedInvoice_Id, SqlCommand theCommand)
        {
            theCommand.CommandType = CommandType.Text;
            theCommand.CommandText = "delete from SpeedInvoiceItem  where SpeedInvoiceId=@SpeedInvoiceId";
            // The command may have been used for earlier statements, so their parameters are
            // dropped first; otherwise they would be sent along with this one.
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoice_Id);

            theCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns one DTO per item row of the given invoice, in no guaranteed order because the
        /// query has no ORDER BY. The inner join drops items whose ProductId has no Product row. An
        /// invoice with no items gives an empty list, not null.
        /// </summary>
        public List<BridaRel.DTO.SpeedInvoiceItemDTO> FindAllSpeedInvoiceKolliItems(int SpeedInvoiceId)
        {
            CommonDA TheCommonDA = new CommonDA();
            List<BridaRel.DTO.SpeedInvoiceItemDTO> TheList = new List<DTO.SpeedInvoiceItemDTO>();
            using (SqlConnection con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = " SELECT     dbo.SpeedInvoiceItem.ProductCode,  dbo.Product.ProductName, dbo.SpeedInvoiceItem.Few, dbo.SpeedInvoiceItem.Price," +
"   dbo.SpeedInvoiceItem.SubTotalPrice, dbo.SpeedInvoiceItem.DiscountValue,  dbo.SpeedInvoiceItem.TotalPrice " +
" FROM         dbo.SpeedInvoiceItem INNER JOIN " +
" dbo.Product ON dbo.SpeedInvoiceItem.ProductId = dbo.Product.ProductId " +
" Where (dbo.SpeedInvoiceItem.SpeedInvoiceId=@SpeedInvoiceId) ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoiceId);
                    try
                    {
                        con.Open();
                        // Column ordinals are looked up once from the result schema, so the loop
                        // below indexes by position instead of by name.
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            int ProductCodeFieldIndex = dr.GetOrdinal("ProductCode");
                            int ProductNameFieldIndex = dr.GetOrdinal("ProductName");
                            int FewFieldIndex = dr.GetOrdinal("Few");
                            int PriceFieldIndex = dr.GetOrdinal("Price");
                            int SubTotalPriceFieldIndex = dr.GetOrdinal("SubTotalPrice");
                            int DiscountValueFieldIndex = dr.GetOrdinal("DiscountValue");
                            int TotalPriceFieldIndex = dr.GetOrdinal("TotalPrice");
                         
                            while (dr.Read())
                            {
                                BridaRel.DTO.SpeedInvoiceItemDTO TheObj = new DTO.SpeedInvoiceItemDTO();
                                // A NULL column is skipped, which leaves that DTO property as the
                                // new object had it.
                                if (!dr.IsDBNull(ProductCodeFieldIndex)) TheObj.ProductCode = Convert.ToString(dr[ProductCodeFieldIndex]);
                                if (!dr.IsDBNull(ProductNameFieldIndex)) TheObj.ProductName = Convert.ToString(dr[ProductNameFieldIndex]);
                                if (!dr.IsDBNull(FewFieldIndex)) TheObj.Few = Convert.ToDecimal(dr[FewFieldIndex]);
                                if (!dr.IsDBNull(PriceFieldIndex)) TheObj.Price = Convert.ToDecimal(dr[PriceFieldIndex]);
                                if (!dr.IsDBNull(SubTotalPriceFieldIndex)) TheObj.SubTotalPrice = Convert.ToDecimal(dr[SubTotalPriceFieldIndex]);
                                if (!dr.IsDBNull(DiscountValueFieldIndex)) TheObj.DiscountValue = Convert.ToDecimal(dr[DiscountValueFieldIndex]);
                                if (!dr.IsDBNull(TotalPriceFieldIndex)) TheObj.TotalPrice = Convert.ToDecimal(dr[TotalPriceFieldIndex]);

                                TheList.Add(TheObj);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Rethrows with the original stack; the using blocks still dispose the
                        // reader, command and connection on the way out.
                        throw;
                    }
                }
            }
            return TheList;
        }

        /// <summary>
        /// Aggregates item rows across whatever invoices Criteria selects. Rows that agree on every
        /// GROUP BY column (warehouse, product, unit, price, purchase prices, description, discount
        /// and tax fields) collapse into one line whose Few is their summed quantity. Lines come
        /// back ordered by product name.
        /// </summary>
        public List<BridaRel.DTO.SpeedInvoiceItemDTO> FindAllSpeedInvoiceJozeeItems(string Criteria)
        {
            CommonDA TheCommonDA = new CommonDA();
            List<BridaRel.DTO.SpeedInvoiceItemDTO> TheList = new List<DTO.SpeedInvoiceItemDTO>();
            using (SqlConnection con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    // Criteria is spliced in as raw SQL after the last join and before GROUP BY,
                    // so it must be empty or a clause valid there, such as a WHERE on any joined
                    // table. SubTotalPrice is SUM(Few)*Price converted to decimal(18,0), i.e. a
                    // whole number. TotalPrice subtracts the percent discount and adds the row's
                    // Maliat and Avarez; for example, summed Few 5, Price 1000, DiscountPercent
                    // 10, Maliat 90 and Avarez 30 give 5000 - 500 + 90 + 30 = 4620.
                    cmd.CommandText = " SELECT     dbo.SpeedInvoiceItem.AnbarId, dbo.SpeedInvoiceItem.ProductId, dbo.SpeedInvoiceItem.ProductCode, dbo.Product.ProductName," +
"dbo.SpeedInvoiceItem.BaseUOMId,     dbo.SpeedInvoiceItem.FewInUOM, dbo.SpeedInvoiceItem.UOMId, SUM(dbo.SpeedInvoiceItem.Few) AS Few, dbo.SpeedInvoiceItem.Price,  " +
"    CONVERT(decimal(18, 0), SUM(dbo.SpeedInvoiceItem.Few) * dbo.SpeedInvoiceItem.Price) AS SubTotalPrice, dbo.SpeedInvoiceItem.PurchasePrice,  " +
"    dbo.SpeedInvoiceItem.AvePurchasePrice, dbo.SpeedInvoiceItem.Description, CONVERT(decimal(18, 0), SUM(dbo.SpeedInvoiceItem.Few)  " +
"    * dbo.SpeedInvoiceItem.Price) - CONVERT(decimal(18, 0), SUM(dbo.SpeedInvoiceItem.Few)  " +
"    * dbo.SpeedInvoiceItem.Price * ISNULL(dbo.SpeedInvoiceItem.DiscountPercent, 0) / 100) + ISNULL(dbo.SpeedInvoiceItem.Maliat, 0)  " +
"    + ISNULL(dbo.SpeedInvoiceItem.Avarez, 0) AS TotalPrice, ISNULL(dbo.SpeedInvoiceItem.DiscountPercent, 0) AS DiscountPercent,  " +
"    SUM(dbo.SpeedInvoiceItem.DiscountValue) AS DiscountValue, SUM(dbo.SpeedInvoiceItem.Maliat) AS Maliat, SUM(dbo.SpeedInvoiceItem.Avarez)  " +
"    AS Avarez " +
"   FROM         dbo.SpeedInvoice INNER JOIN " +
"    dbo.SpeedInvoiceItem ON dbo.SpeedInvoice.SpeedInvoiceId = dbo.SpeedInvoiceItem.SpeedInvoiceId INNER JOIN " +
"    dbo.Product_Anbar ON dbo.SpeedInvoiceItem.AnbarId = dbo.Product_Anbar.AnbarId AND  " +
"    dbo.SpeedInvoiceItem.ProductId = dbo.Product_Anbar.ProductId INNER JOIN " +
"    dbo.Product ON dbo.Product_Anbar.ProductId = dbo.Product.ProductId INNER JOIN " +
"    dbo.Anbar ON dbo.Product_Anbar.AnbarId = dbo.Anbar.AnbarId INNER JOIN " +
"    dbo.UOM ON dbo.SpeedInvoiceItem.BaseUOMId = dbo.UOM.UOMId INNER JOIN " +
"    dbo.ProductSubGroup ON dbo.Product.ProductSubGroupId = dbo.ProductSubGroup.ProductSubGroupId INNER JOIN " +
"    dbo.ProductMainGroup ON dbo.ProductSubGroup.ProductMainGroupId = dbo.ProductMainGroup.ProductMainGroupId " + Criteria + " " +

"  GROUP BY dbo.SpeedInvoiceItem.AnbarId, dbo.SpeedInvoiceItem.ProductId, dbo.SpeedInvoiceItem.ProductCode, dbo.Product.ProductName," +
"dbo.SpeedInvoiceItem.BaseUOMId,      dbo.SpeedInvoiceItem.FewInUOM, dbo.SpeedInvoiceItem.UOMId, dbo.SpeedInvoiceItem.Price, dbo.SpeedInvoiceItem.PurchasePrice,  " +
"    dbo.SpeedInvoiceItem.AvePurchasePrice, dbo.SpeedInvoiceItem.Description, dbo.SpeedInvoiceItem.DiscountPercent,  " +
"    dbo.SpeedInvoiceItem.DiscountValue, dbo.SpeedInvoiceItem.Maliat, dbo.SpeedInvoiceItem.Avarez  " +
"    ORDER BY dbo.Product.ProductName ";

                    // No parameters are added, so any filter values must already be written into
                    // Criteria as literal SQL text.
                    cmd.Parameters.Clear();
                    try
                    {
                        con.Open();
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // Only these seven of the selected columns are copied into the DTO.
                            // The warehouse, unit, purchase-price, tax and discount-percent
                            // columns are returned by the query but not mapped here.
                            int ProductCodeFieldIndex = dr.GetOrdinal("ProductCode");
                            int ProductNameFieldIndex = dr.GetOrdinal("ProductName");
                            int FewFieldIndex = dr.GetOrdinal("Few");
                            int PriceFieldIndex = dr.GetOrdinal("Price");
                            int SubTotalPriceFieldIndex = dr.GetOrdinal("SubTotalPrice");
                            int DiscountValueFieldIndex = dr.GetOrdinal("DiscountValue");
                            int TotalPriceFieldIndex = dr.GetOrdinal("TotalPrice");

                            // Uses the same null-skipping mapping as the per-invoice method. A
                            // filter that matches nothing gives an empty list.
                            while (dr.Read())
                            {
                                BridaRel.DTO.SpeedInvoiceItemDTO TheObj = new DTO.SpeedInvoiceItemDTO();
                                if (!dr.IsDBNull(ProductCodeFieldIndex)) TheObj.ProductCode = Convert.ToString(dr[ProductCodeFieldIndex]);
                                if (!dr.IsDBNull(ProductNameFieldIndex)) TheObj.ProductName = Convert.ToString(dr[ProductNameFieldIndex]);
                                if (!dr.IsDBNull(FewFieldIndex)) TheObj.Few = Convert.ToDecimal(dr[FewFieldIndex]);
                                if (!dr.IsDBNull(PriceFieldIndex)) TheObj.Price = Convert.ToDecimal(dr[PriceFieldIndex]);
                                if (!dr.IsDBNull(SubTotalPriceFieldIndex)) TheObj.SubTotalPrice = Convert.ToDecimal(dr[SubTotalPriceFieldIndex]);
                                if (!dr.IsDBNull(DiscountValueFieldIndex)) TheObj.DiscountValue = Convert.ToDecimal(dr[DiscountValueFieldIndex]);
                                if (!dr.IsDBNull(TotalPriceFieldIndex)) TheObj.TotalPrice = Convert.ToDecimal(dr[TotalPriceFieldIndex]);

                                TheList.Add(TheObj);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return TheList;
        }
    }
}
