/*
 * Lists product main groups. FindAllProductMainGroup builds a SELECT on ProductMainGroup, appends
 * the caller's Criteria text verbatim, reads the result on its own connection and returns one
 * ProductMainGroupDATA per row, skipping the assignment for NULL columns.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace BridaRel.DA
{

    public class ProductMainGroupDA
    {
        private string _ConSTR;

        public ProductMainGroupDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }


        /// <summary>
        /// Criteria is plain SQL such as "WHERE ProductMainGroupId = 3" or "ORDER BY
        /// ProductMainGroupName"; an empty string returns all rows, and no match yields an empty
        /// list rather than null.
        /// </summary>
        public List<BridaRel.DATA.ProductMainGroupDATA> FindAllProductMainGroup(string Criteria)
        {
            List<BridaRel.DATA.ProductMainGroupDATA> theResult = new List<BridaRel.DATA.ProductMainGroupDATA>();
            using (SqlConnection myConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = myConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = " SELECT     TOP (100) PERCENT ProductMainGroupId, ProductMainGroupName   FROM         dbo.ProductMainGroup ";
                    theCommand.CommandText += Criteria;


                    theCommand.Parameters.Clear();
                    try
                    {
                        myConnection.Open();
                        using (SqlDataReader reader = theCommand.ExecuteReader())
                        {
                            // Ordinals are resolved once, before the first Read, so each row is
                            // mapped by index.
                            int cmdProductMainGroupId = reader.GetOrdinal("ProductMainGroupId");
                            int cmdProductMainGroupName = reader.GetOrdinal("ProductMainGroupName");

                            while (reader.Read())
                            {
                                BridaRel.DATA.ProductMainGroupDATA theData = new BridaRel.DATA.ProductMainGroupDATA();
                                if (!reader.IsDBNull(cmdProductMainGroupId)) theData.ProductMainGroupId = Convert.ToInt32(reader[cmdProductMainGroupId]);
                                if (!reader.IsDBNull(cmdProductMainGroupName)) theData.ProductMainGroupName = (reader[cmdProductMainGroupName]).ToString();
                                
                                theResult.Add(theData);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // The exception is rethrown unchanged; the enclosing using blocks still
                        // dispose the command and close the connection.
                        throw;
                    }
                }
            }
            return theResult;
        }
    }
}
