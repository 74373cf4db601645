/*
 * Loads the TolidFormula_HazinehSarfasl rows of one formula through a stored procedure, then
 * attaches a Sarfasl object to each row via SarfaslDA.GetById. The rows are read first on this
 * method's own connection. The per-row lookups run only after that connection is disposed, so a
 * formula with n rows costs one procedure call plus n lookups.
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
    public class TolidFormula_HazinehSarfaslDA
    {
        string _ConSTR;
        public TolidFormula_HazinehSarfaslDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }


        public IList<TolidFormula_HazinehSarfaslDATA> FillTolidFormula_HazinehSarfaslList(int TolidFormulaId)
        {
           
            SarfaslDA TheSarfaslDA = new SarfaslDA();
            IList<TolidFormula_HazinehSarfaslDATA> TheList = new List<TolidFormula_HazinehSarfaslDATA>();
            using (SqlConnection con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "usp_Inv_TolidFormula_HazinehSarfasl_GetByTolidFormulaId";

                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@TolidFormulaId", TolidFormulaId);
                    try
                    {
                        con.Open();
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // The procedure must return columns with these four names; GetOrdinal
                            // throws if any is missing.
                            int TolidFormula_HazinehSarfaslIdFieldIndex = dr.GetOrdinal("TolidFormula_HazinehSarfaslId");
                            int TolidFormulaIdFieldIndex = dr.GetOrdinal("TolidFormulaId");
                            int HazinehSarfaslIdFieldIndex = dr.GetOrdinal("HazinehSarfaslId");
                            int HazinehValueFieldIndex = dr.GetOrdinal("HazinehValue");
                         
                            while (dr.Read())
                            {
                                TolidFormula_HazinehSarfaslDATA TheTolidFormula_HazinehSarfaslDATA = new TolidFormula_HazinehSarfaslDATA();
                                // A NULL column is skipped, leaving that property as the new
                                // object had it.
                                if (!dr.IsDBNull(TolidFormula_HazinehSarfaslIdFieldIndex)) TheTolidFormula_HazinehSarfaslDATA.TolidFormula_HazinehSarfaslId = Convert.ToInt32(dr[TolidFormula_HazinehSarfaslIdFieldIndex]);
                                if (!dr.IsDBNull(TolidFormulaIdFieldIndex)) TheTolidFormula_HazinehSarfaslDATA.TolidFormulaId = Convert.ToInt32(dr[TolidFormulaIdFieldIndex]);
                                if (!dr.IsDBNull(HazinehSarfaslIdFieldIndex)) TheTolidFormula_HazinehSarfaslDATA.HazinehSarfaslId = Convert.ToInt32(dr[HazinehSarfaslIdFieldIndex]);
                                if (!dr.IsDBNull(HazinehValueFieldIndex)) TheTolidFormula_HazinehSarfaslDATA.HazinehValue = Convert.ToDecimal(dr[HazinehValueFieldIndex]);
                                
                                TheList.Add(TheTolidFormula_HazinehSarfaslDATA);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            // This loop sits outside the try, so an exception from GetById propagates directly. An
            // empty list skips the loop and is returned as is.
            for (int i = 0; i < TheList.Count; i++)
            {
                TheList[i].TheSarfasl = TheSarfaslDA.GetById(TheList[i].HazinehSarfaslId);
               

            }
            return TheList;
        }
    }
}
