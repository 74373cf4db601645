/*
 * Loads the component lines of one TolidFormula, joining each line to Product for its average
 * purchase price and model. All rows are read over a single connection. For each row that names a
 * unit, a Pro_UOMDA lookup runs while the reader is still open, to supply a fallback unit factor.
 * Errors are rethrown to the caller, and a formula with no lines gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using BridaRel.DATA;
namespace BridaRel.DA
{
    public class TolidFormulaItemDA
    {
        string _ConSTR;
        public TolidFormulaItemDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }


        /// <summary>
        /// Returns one TolidFormulaItemDATA for each TolidFormulaItem row with a matching
        /// TolidFormulaId, in no guaranteed order. Lines whose product has no Product row are
        /// dropped by the inner join.
        /// </summary>
        public IList<TolidFormulaItemDATA> FillTolidFormulaList(int TolidFormulaId)
        {
            AnbarDA TheAnbarDA = new AnbarDA();
            ProductDA TheProductDA = new ProductDA();
            UOMDA TheUOMDA = new UOMDA();
            ProductDA TheProDA = new ProductDA();
            Pro_UOMDA Thepro_UOMDA = new Pro_UOMDA();
            IList<TolidFormulaItemDATA> TheList = new List<TolidFormulaItemDATA>();
            using (SqlConnection con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    // AvePurchasePrice and Model come from the Product table, so they show the
                    // product's current values rather than anything stored on the formula line.
                    cmd.CommandText = "SELECT     dbo.TolidFormulaItem.TolidFormulaItemId, dbo.TolidFormulaItem.TolidFormulaId, dbo.TolidFormulaItem.AnbarId, dbo.TolidFormulaItem.ProductId," +
                    " dbo.TolidFormulaItem.ProductCode, dbo.TolidFormulaItem.BaseUOMId, dbo.TolidFormulaItem.UOMId, dbo.TolidFormulaItem.FewInUOM, " +
                    "  dbo.TolidFormulaItem.Few, dbo.TolidFormulaItem.Description, dbo.Product.AvePurchasePrice,dbo.Product.Model " +
                    " FROM         dbo.TolidFormulaItem INNER JOIN " +
                    "  dbo.Product ON dbo.TolidFormulaItem.ProductId = dbo.Product.ProductId " +
                         " Where (dbo.TolidFormulaItem.TolidFormulaId=@TolidFormulaId) ";

                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@TolidFormulaId", TolidFormulaId);
                    try
                    {
                        con.Open();
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // Ordinals are resolved once before the loop; GetOrdinal throws if any
                            // column name is absent from the result.
                            int TolidFormulaItemIdFieldIndex = dr.GetOrdinal("TolidFormulaItemId");
                            int TolidFormulaIdFieldIndex = dr.GetOrdinal("TolidFormulaId");
                            int AnbarIdFieldIndex = dr.GetOrdinal("AnbarId");
                            int ProductIdFieldIndex = dr.GetOrdinal("ProductId");
                            int ProductCodeFieldIndex = dr.GetOrdinal("ProductCode");
                            int BaseUOMIdFieldIndex = dr.GetOrdinal("BaseUOMId");
                            int UOMIdFieldIndex = dr.GetOrdinal("UOMId");
                            int FewInUOMFieldIndex = dr.GetOrdinal("FewInUOM");
                            int FewFieldIndex = dr.GetOrdinal("Few");
                            int DescriptionFieldIndex = dr.GetOrdinal("Description");
                            int AvePurchasePriceFieldIndex = dr.GetOrdinal("AvePurchasePrice");

                            int ModelFieldIndex = dr.GetOrdinal("Model");
                    


                            while (dr.Read())
                            {
                                TolidFormulaItemDATA TheTolidFormulaItemDATA = new TolidFormulaItemDATA();
                                // TolidFormulaItemId is read as a 64-bit integer, unlike the other
                                // ids.
                                if (!dr.IsDBNull(TolidFormulaItemIdFieldIndex)) TheTolidFormulaItemDATA.TolidFormulaItemId = Convert.ToInt64(dr[TolidFormulaItemIdFieldIndex]);
                                if (!dr.IsDBNull(TolidFormulaIdFieldIndex)) TheTolidFormulaItemDATA.TolidFormulaId = Convert.ToInt32(dr[TolidFormulaIdFieldIndex]);
                                if (!dr.IsDBNull(AnbarIdFieldIndex)) TheTolidFormulaItemDATA.AnbarId = Convert.ToInt32(dr[AnbarIdFieldIndex]);
                                // ProductId has to be set before the UOMId block below, because
                                // the unit lookup uses it.
                                if (!dr.IsDBNull(ProductIdFieldIndex)) TheTolidFormulaItemDATA.ProductId = Convert.ToInt32(dr[ProductIdFieldIndex]);
                                if (!dr.IsDBNull(ProductCodeFieldIndex)) TheTolidFormulaItemDATA.ProductCode = Convert.ToString(dr[ProductCodeFieldIndex]);
                                if (!dr.IsDBNull(BaseUOMIdFieldIndex)) TheTolidFormulaItemDATA.BaseUOMId = Convert.ToInt32(dr[BaseUOMIdFieldIndex]);
                                // When the line names a unit, FewInUOM is first set from that
                                // product-unit pair. A lookup result whose UOMId is 0 is treated
                                // as no conversion and gives 1; any other result supplies its
                                // ConvertionFactor.
                                if (!dr.IsDBNull(UOMIdFieldIndex))
                                {
                                    TheTolidFormulaItemDATA.UOMId = Convert.ToInt32(dr[UOMIdFieldIndex]);
                                    Pro_UOMDATA thePro_UOMDATA = Thepro_UOMDA.GetByProductId_UOMId(TheTolidFormulaItemDATA.ProductId, TheTolidFormulaItemDATA.UOMId);
                                    if (thePro_UOMDATA.UOMId == 0)
                                    {
                                        TheTolidFormulaItemDATA.FewInUOM = 1;
                                    }
                                    else
                                    {
                                        TheTolidFormulaItemDATA.FewInUOM = thePro_UOMDATA.ConvertionFactor;
                                    }
                                }
                                // This overwrites the factor chosen above whenever the stored
                                // FewInUOM is not NULL, so the lookup decides only when the column
                                // is empty. A stored NULL with factor 12 gives 12, and a stored 6
                                // gives 6 whatever the lookup says. A NULL UOMId with a NULL
                                // FewInUOM leaves FewInUOM untouched.
                                if (!dr.IsDBNull(FewInUOMFieldIndex)) TheTolidFormulaItemDATA.FewInUOM = Convert.ToDecimal(dr[FewInUOMFieldIndex]);
                                if (!dr.IsDBNull(FewFieldIndex)) TheTolidFormulaItemDATA.Few = Convert.ToDecimal(dr[FewFieldIndex]);
                                if (!dr.IsDBNull(DescriptionFieldIndex)) TheTolidFormulaItemDATA.Description = Convert.ToString(dr[DescriptionFieldIndex]);
                                if (!dr.IsDBNull(AvePurchasePriceFieldIndex)) TheTolidFormulaItemDATA.AvePurchasePrice = Convert.ToDecimal(dr[AvePurchasePriceFieldIndex]);

                                if (!dr.IsDBNull(ModelFieldIndex)) TheTolidFormulaItemDATA.Model = Convert.ToString(dr[ModelFieldIndex]);
                      

                                TheList.Add(TheTolidFormulaItemDATA);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Rethrows with the original stack after the using blocks release the
                        // reader and connection.
                        throw;
                    }
                }
            }
            return TheList;
        }
    }
}
