/*
 * Reads every unit of measure from dbo.UOM into a list of UOMDATA. Each call opens and disposes
 * its own connection and rethrows any error.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using BridaRel.DATA;
using BridaRel.DTO;

namespace BridaRel.DA
{
    public class UOMDA
    {
        string _ConSTR;
        public UOMDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }
        public List<BridaRel.DATA.UOMDATA> FindAllUOM()
        {
            List<BridaRel.DATA.UOMDATA> TheList = new List<UOMDATA>();

            using (SqlConnection con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    // TOP (100) PERCENT returns every row, and with no ORDER BY the list order is
                    // whatever the server returns.
                    cmd.CommandText = " SELECT     TOP (100) PERCENT UOMId, UOMName " +
                    " FROM         dbo.UOM ";

                    cmd.Parameters.Clear();
                    try
                    {
                        con.Open();
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            int UOMIdFieldIndex = dr.GetOrdinal("UOMId");
                            int UOMNameFieldIndex = dr.GetOrdinal("UOMName");

                            while (dr.Read())
                            {
                                UOMDATA TheUOMDATA = new UOMDATA();
                                if (!dr.IsDBNull(UOMIdFieldIndex)) TheUOMDATA.UOMId = Convert.ToInt32(dr[UOMIdFieldIndex]);
                                // A NULL name is skipped, so ToString is only ever called on a
                                // real value.
                                if (!dr.IsDBNull(UOMNameFieldIndex)) TheUOMDATA.UOMName = dr[UOMNameFieldIndex].ToString();
                                TheList.Add(TheUOMDATA);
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
