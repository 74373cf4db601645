/*
 * Reads rows of dbo.Users into UsersDATA objects, with the caller choosing the rows through raw
 * SQL text. Each call opens and disposes its own connection and rethrows any error.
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
    public class UsersDA
    {
        string _ConSTR;
        public UsersDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }
        /// <summary>
        /// Returns an empty list when nothing matches.
        /// </summary>
        public List<BridaRel.DATA.UsersDATA> FindAllUsers(string Criteria)
        {
            List<BridaRel.DATA.UsersDATA> TheList = new List<UsersDATA>();

            using (SqlConnection con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = " SELECT     TOP (100) PERCENT UserId, UserName , UserPassword , SuperVisor , IsActive " +
                    " FROM         dbo.Users ";

                    // Criteria is appended verbatim right after "FROM dbo.Users ", so it must be
                    // empty or a clause that can follow FROM, such as WHERE or ORDER BY. A null
                    // string appends nothing. No parameters are added, so any values must be
                    // embedded as literals.
                    cmd.CommandText += Criteria;
                    cmd.Parameters.Clear();
                    try
                    {
                        con.Open();
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            int UserIdFieldIndex = dr.GetOrdinal("UserId");
                            int UserNameFieldIndex = dr.GetOrdinal("UserName");
                            int UserPasswordFieldIndex = dr.GetOrdinal("UserPassword");
                            int SuperVisorFieldIndex = dr.GetOrdinal("SuperVisor");
                            int IsActiveFieldIndex = dr.GetOrdinal("IsActive");
                            while (dr.Read())
                            {
                                UsersDATA TheUsersDATA = new UsersDATA();
                                if (!dr.IsDBNull(UserIdFieldIndex)) TheUsersDATA.UserId = Convert.ToInt32(dr[UserIdFieldIndex]);
                                if (!dr.IsDBNull(UserNameFieldIndex)) TheUsersDATA.UserName = dr[UserNameFieldIndex].ToString();
                                // The password column is copied as the text stored in the table,
                                // with no transformation here.
                                if (!dr.IsDBNull(UserPasswordFieldIndex)) TheUsersDATA.UserPassword = dr[UserPasswordFieldIndex].ToString();
                                // SuperVisor and IsActive go through Convert.ToBoolean, so a bit
                                // column maps directly; NULL leaves the property as the new object
                                // had it.
                                if (!dr.IsDBNull(SuperVisorFieldIndex)) TheUsersDATA.SuperVisor = Convert.ToBoolean(dr[SuperVisorFieldIndex]);
                                if (!dr.IsDBNull(IsActiveFieldIndex)) TheUsersDATA.IsActive = Convert.ToBoolean(dr[IsActiveFieldIndex]);
                              
                                TheList.Add(TheUsersDATA);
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
