/*
 * Reads product subgroups in two ways. FindAllProductSubGroup returns raw rows with
 * caller-supplied SQL appended. FindAllSubMain joins each subgroup to its main group and builds a
 * display label. Both methods open their own connection, resolve column ordinals once before
 * reading, and leave a property unset when its column is NULL.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace BridaRel.DA
{

    public class ProductSubGroupDA
    {
        private string _ConSTR;

        public ProductSubGroupDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }


        /// <summary>
        /// Criteria follows "dbo.ProductSubGroup " directly, e.g. "WHERE ProductMainGroupId = 2";
        /// an empty string returns every subgroup, and no match gives an empty list.
        /// </summary>
        public List<BridaRel.DATA.ProductSubGroupDATA> FindAllProductSubGroup(string Criteria)
        {
            List<BridaRel.DATA.ProductSubGroupDATA> theResult = new List<BridaRel.DATA.ProductSubGroupDATA>();
            using (SqlConnection myConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = myConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = " SELECT     TOP (100) PERCENT ProductMainGroupId, ProductSubGroupId , ProductSubGroupName   FROM         dbo.ProductSubGroup ";
                    theCommand.CommandText += Criteria;


                    theCommand.Parameters.Clear();
                    try
                    {
                        myConnection.Open();
                        using (SqlDataReader reader = theCommand.ExecuteReader())
                        {
                            int cmdProductMainGroupId = reader.GetOrdinal("ProductMainGroupId");
                            int cmdProductSubGroupId = reader.GetOrdinal("ProductSubGroupId");
                            int cmdProductSubGroupName = reader.GetOrdinal("ProductSubGroupName");

                            while (reader.Read())
                            {
                                BridaRel.DATA.ProductSubGroupDATA theData = new BridaRel.DATA.ProductSubGroupDATA();
                                if (!reader.IsDBNull(cmdProductMainGroupId)) theData.ProductMainGroupId = Convert.ToInt32(reader[cmdProductMainGroupId]);
                                if (!reader.IsDBNull(cmdProductSubGroupId)) theData.ProductSubGroupId = Convert.ToInt32(reader[cmdProductSubGroupId]);
                                if (!reader.IsDBNull(cmdProductSubGroupName)) theData.ProductSubGroupName = (reader[cmdProductSubGroupName]).ToString();                                
                                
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
            return theResult;
        }



        /// <summary>
        /// Returns each subgroup with MainSub built as main group name, " - ", subgroup name, e.g.
        /// "Tools - Drills", sorted by main name and then sub name. The inner join drops subgroups
        /// whose ProductMainGroupId matches no main group.
        /// </summary>
        public List<BridaRel.DTO.SubMainDTO> FindAllSubMain()
        {
            List<BridaRel.DTO.SubMainDTO> theResult = new List<BridaRel.DTO.SubMainDTO>();
            using (SqlConnection myConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = myConnection;
                    theCommand.CommandType = CommandType.Text;
                    // If either name is NULL, the concatenation is NULL under SQL Server's default
                    // CONCAT_NULL_YIELDS_NULL setting, and the IsDBNull check below then leaves
                    // MainSub unset for that row.
                    theCommand.CommandText = " SELECT     dbo.ProductMainGroup.ProductMainGroupName  + ' - ' + dbo.ProductSubGroup.ProductSubGroupName AS MainSub , dbo.ProductSubGroup.ProductSubGroupId " +
                        "FROM         dbo.ProductSubGroup INNER JOIN " +
                        "      dbo.ProductMainGroup ON dbo.ProductSubGroup.ProductMainGroupId " +
                        "      = dbo.ProductMainGroup.ProductMainGroupId " +
                        " Order By dbo.ProductMainGroup.ProductMainGroupName,dbo.ProductSubGroup.ProductSubGroupName  ";




                    theCommand.Parameters.Clear();
                    try
                    {
                        myConnection.Open();
                        using (SqlDataReader reader = theCommand.ExecuteReader())
                        {
                            // MainSub is the alias given in the SELECT, so renaming the alias
                            // there requires the same change here.
                            int cmdProductSubGroupId = reader.GetOrdinal("ProductSubGroupId");
                            int cmdMainSub = reader.GetOrdinal("MainSub");
                            

                            while (reader.Read())
                            {
                                BridaRel.DTO.SubMainDTO theData = new BridaRel.DTO.SubMainDTO();
                                if (!reader.IsDBNull(cmdProductSubGroupId)) theData.ProductSubGroupId = Convert.ToInt32(reader[cmdProductSubGroupId]);
                                // Convert.ToString is used here where the other readers call
                                // ToString; both give the same text for a non-null column.
                                if (!reader.IsDBNull(cmdMainSub)) theData.MainSub = Convert.ToString(reader[cmdMainSub]);
                                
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
            // Rows come back in the ORDER BY sequence; an empty list is returned when no subgroup
            // joins to a main group.
            return theResult;
        }



    }
}
