/*
 * Reads every row of the Anbar table, or the rows matching caller-supplied SQL, into a list of
 * AnbarDATA objects. The constructor reads the connection string once from the "MyConstring"
 * configuration entry and stores it. Each FindAllAnbar call opens its own connection and command
 * inside using blocks, so both are disposed even when the query throws.
 */
using BridaRel.DATA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace BridaRel.DA
{
    public class AnbarDA
    {
        private String _ConSTR;

        public AnbarDA()
        {
            // If no connection string named "MyConstring" is configured, the indexer returns null
            // and this line throws NullReferenceException while the object is being constructed.
            _ConSTR = System.Configuration.ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        public List<AnbarDATA> FindAllAnbar(string Criteria)
        {
            List<AnbarDATA> Temp_AnbarDATA = new List<AnbarDATA>();
            using (SqlConnection cnn = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = @" SELECT     TOP (100) PERCENT AnbarId, AnbarName , Description , AnbarAddress  FROM         dbo.Anbar ";
                    // Criteria is appended verbatim after the FROM clause, so it must be complete
                    // SQL text with a leading space, for example " WHERE AnbarId = 3"; an empty
                    // string returns every row.
                    cmd.CommandText += Criteria;
                    cmd.Parameters.Clear();
                    try
                    {
                        cnn.Open();
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // Ordinals are resolved once before the loop and reused for every row,
                            // since the column order does not change between rows.
                            int AnbarId = dr.GetOrdinal("AnbarId");
                            int AnbarName = dr.GetOrdinal("AnbarName");
                            int Description = dr.GetOrdinal("Description");
                            int AnbarAddress = dr.GetOrdinal("AnbarAddress");
                            while (dr.Read())
                            {
                                AnbarDATA _AnbarDATA = new AnbarDATA();
                                // A NULL column is skipped, so that property keeps its AnbarDATA
                                // default.
                                if (!dr.IsDBNull(AnbarId)) _AnbarDATA.AnbarId = Convert.ToInt32(dr[AnbarId]);
                                if (!dr.IsDBNull(AnbarName)) _AnbarDATA.AnbarName = dr[AnbarName].ToString();
                                if (!dr.IsDBNull(Description)) _AnbarDATA.Description = dr[Description].ToString();
                                if (!dr.IsDBNull(AnbarAddress)) _AnbarDATA.AnbarAddress = dr[AnbarAddress].ToString();
                                Temp_AnbarDATA.Add(_AnbarDATA);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // The bare throw rethrows with the original stack trace, and the using
                        // blocks still dispose the reader, command and connection.
                        throw;
                    }
                }
            }
            // When no row matches, this is an empty list, never null.
            return Temp_AnbarDATA;
        }
    }
}
