/*
 * Lists RestShift rows as ShiftDTO objects holding ShiftId and ShiftName, opening a fresh
 * connection from the "MyConstring" connection string on each call.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using BridaRel.DTO;
 

namespace BridaRel.DA
{
    public class ShiftDA
    {
        private string _ConSTR;

        public ShiftDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// Criteria is appended directly after the FROM clause, so it must be empty to return every
        /// shift, or a full clause such as " where ShiftId = 2". TOP (100) PERCENT does not cut the
        /// result, so every matching row comes back. Column ordinals are looked up once before the
        /// loop. A DBNull column leaves the DTO's default value in place, and database errors are
        /// rethrown to the caller.
        /// </summary>
        public List<ShiftDTO> FindAllShift(string Criteria)
        {
            List<ShiftDTO> TempList = new List<ShiftDTO>();

            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;

                    theCommand.CommandText = " SELECT     TOP (100) PERCENT ShiftId, ShiftName " +
                                             " FROM         dbo.RestShift ";


                    theCommand.CommandText += Criteria;

                    theCommand.Parameters.Clear();



                    try
                    {
                        theConnection.Open();
                        // Retrieving the Data
                        using (SqlDataReader theReader = theCommand.ExecuteReader())
                        {
                            int ShiftIdIndex = theReader.GetOrdinal("ShiftId");
                            int ShiftNameIndex = theReader.GetOrdinal("ShiftName");

 
                            while (theReader.Read())
                            {
                                ShiftDTO ShiftDTO = new ShiftDTO();

                                if (!theReader.IsDBNull(ShiftIdIndex)) ShiftDTO.ShiftId = Convert.ToInt32(theReader[ShiftIdIndex]);
                                if (!theReader.IsDBNull(ShiftNameIndex)) ShiftDTO.ShiftName = Convert.ToString(theReader[ShiftNameIndex]);
                            

                                TempList.Add(ShiftDTO);

                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        throw;
                    }

                }

            }

            return TempList;
        }//FindAllShift
    }
}
