/*
 * Reads TolidFormula rows joined to Product, keyed by product id and a one-character TypeLine.
 * FindAllFormulaId returns a DataSet listing every formula of a TypeLine. GetByProductId loads one
 * formula and then, once its own connection is closed, attaches the formula's item list and
 * HazinehSarfasl list through TolidFormulaItemDA and TolidFormula_HazinehSarfaslDA. The list
 * method rethrows errors, but GetByProductId reports a missing formula, or any failure, by
 * returning null.
 */
using System;
using System.Web;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using BridaRel.DATA;
namespace BridaRel.DA
{
    public class TolidFormulaDA
    {
        string _ConSTR;
        public TolidFormulaDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }


        /// <summary>
        /// Returns a DataSet with one table named "TolidFormula" that holds ProductId and
        /// ProductName for each formula of the given TypeLine, sorted by product name. No match
        /// gives an empty table.
        /// </summary>
        public DataSet FindAllFormulaId(char _TypeLine)
        {
            DataSet MyDataSet = new DataSet();

            using (SqlConnection con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = " SELECT     TOP (100) PERCENT dbo.TolidFormula.ProductId, dbo.Product.ProductName " +
                    " FROM         dbo.TolidFormula INNER JOIN " +
                    "       dbo.Product ON dbo.TolidFormula.ProductId = dbo.Product.ProductId " +
                " Where (dbo.TolidFormula.TypeLine=@TypeLine) ORDER BY dbo.Product.ProductName ";
                    cmd.Parameters.Clear();
                    // The char travels as a one-character string parameter.
                    cmd.Parameters.AddWithValue("@TypeLine", _TypeLine.ToString());
                    try
                    {
                        con.Open();
                        using (SqlDataAdapter theAdapter = new SqlDataAdapter(cmd))
                        {
                            // SelectCommand was already set by the adapter's constructor. A
                            // CommandTimeout of 0 removes the time limit, so a slow query keeps
                            // waiting instead of timing out.
                            theAdapter.SelectCommand = cmd;
                            theAdapter.SelectCommand.CommandTimeout = 0;
                            // The connection is already open, so Fill leaves it open and the outer
                            // using block closes it.
                            theAdapter.Fill(MyDataSet, "TolidFormula");
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return MyDataSet;
        }
        /// <summary>
        /// Loads one formula for a product and TypeLine, or returns null. Only the first matching
        /// row is read, and any further matches are ignored.
        /// </summary>
        public TolidFormulaDATA GetByProductId(int ProductId, char TypeLine)
        {
            TolidFormulaDATA theTolidFormulaDATA = new TolidFormulaDATA();

            using (SqlConnection con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "SELECT     dbo.TolidFormula.TolidFormulaId, dbo.TolidFormula.AnbarId, dbo.TolidFormula.ProductCode, dbo.TolidFormula.UOMId," +
                        " dbo.TolidFormula.Comment,  dbo.TolidFormula.UserId, dbo.TolidFormula.myTimeStamp, dbo.Product.ProductName, dbo.Product.Model " +
" FROM         dbo.TolidFormula INNER JOIN " +
"  dbo.Product ON dbo.TolidFormula.ProductId = dbo.Product.ProductId " +
"where (dbo.TolidFormula.ProductId=@ProductId) " +
"AND (dbo.TolidFormula.TypeLine=@TypeLine) ";

                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@ProductId", ProductId);
                    cmd.Parameters.AddWithValue("@TypeLine", TypeLine.ToString());

                    try
                    {
                        con.Open();
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // When Read finds no row, GetOrdinal still succeeds because it works
                            // from the schema. The first IsDBNull call then throws, and the catch
                            // below turns that into a null result.
                            dr.Read();
                            int TolidFormulaIdFieldIndex = dr.GetOrdinal("TolidFormulaId");
                            int AnbarIdFieldIndex = dr.GetOrdinal("AnbarId");
                            int ProductCodeFieldIndex = dr.GetOrdinal("ProductCode");
                            int UOMIdFieldIndex = dr.GetOrdinal("UOMId");
                          
                            int CommentFieldIndex = dr.GetOrdinal("Comment");
                            int UserIdFieldIndex = dr.GetOrdinal("UserId");
                            int myTimeStampFieldIndex = dr.GetOrdinal("myTimeStamp");
                            int ProductNameFieldIndex = dr.GetOrdinal("ProductName");
                            int ModelFieldIndex = dr.GetOrdinal("Model");

                            // ProductId and TypeLine are taken from the arguments, not the row,
                            // because the query filters on exactly those values.
                            theTolidFormulaDATA.ProductId = ProductId;
                            theTolidFormulaDATA.TypeLine = TypeLine;
                            if (!dr.IsDBNull(TolidFormulaIdFieldIndex)) theTolidFormulaDATA.TolidFormulaId = Convert.ToInt32(dr[TolidFormulaIdFieldIndex]);
                            if (!dr.IsDBNull(AnbarIdFieldIndex)) theTolidFormulaDATA.AnbarId = Convert.ToInt32(dr[AnbarIdFieldIndex]);
                            if (!dr.IsDBNull(ProductCodeFieldIndex)) theTolidFormulaDATA.ProductCode = Convert.ToString(dr[ProductCodeFieldIndex]);
                            if (!dr.IsDBNull(UOMIdFieldIndex)) theTolidFormulaDATA.UOMId = Convert.ToInt32(dr[UOMIdFieldIndex]);
                         
                            if (!dr.IsDBNull(CommentFieldIndex)) theTolidFormulaDATA.Comment = Convert.ToString(dr[CommentFieldIndex]);
                            if (!dr.IsDBNull(UserIdFieldIndex)) theTolidFormulaDATA.UserId = Convert.ToInt32(dr[UserIdFieldIndex]);
                            // The value is cast directly to byte[]; a column of any other type
                            // would throw here and make the result null.
                            if (!dr.IsDBNull(myTimeStampFieldIndex)) theTolidFormulaDATA.MyTimeStamp = (byte[])dr[myTimeStampFieldIndex];
                            if (!dr.IsDBNull(ProductNameFieldIndex)) theTolidFormulaDATA.ProductName = Convert.ToString(dr[ProductNameFieldIndex]);
                            if (!dr.IsDBNull(ModelFieldIndex)) theTolidFormulaDATA.Model = Convert.ToString(dr[ModelFieldIndex]);
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure in this block, including a missing row, discards the object,
                        // and the method does not rethrow.
                        theTolidFormulaDATA = null;
                    }
                }
            }
            // Runs after the first connection has been disposed, and each child DA opens its own.
            // If the step above produced null, reading TolidFormulaId throws, the catch keeps the
            // result null, and null is returned.
            try
            {
                TolidFormulaItemDA TheTolidFormulaItemDA = new TolidFormulaItemDA();
                theTolidFormulaDATA.TheTolidFormulaItem = TheTolidFormulaItemDA.FillTolidFormulaList(theTolidFormulaDATA.TolidFormulaId);
                TolidFormula_HazinehSarfaslDA TheTolidFormula_HazinehSarfaslDA = new TolidFormula_HazinehSarfaslDA();
                theTolidFormulaDATA.TheTolidFormula_HazinehSarfasl = TheTolidFormula_HazinehSarfaslDA.FillTolidFormula_HazinehSarfaslList(theTolidFormulaDATA.TolidFormulaId);
            }
            catch (Exception ex)
            {
                // A failure loading either child list discards the whole formula rather than
                // returning it partly filled.
                theTolidFormulaDATA = null;
            }
            return theTolidFormulaDATA;
        }
    }
}
