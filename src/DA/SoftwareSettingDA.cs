/*
 * Reads named integer settings from the Setup1 table. The first time an unknown name is requested,
 * a row for it is created with the value 0, so later calls find that row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
 

namespace BridaRel.DA
{
    public class SoftwareSettingDA
    {
        private string _ConSTR;


        public SoftwareSettingDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// Uses the caller's command as it is. The command's connection must be open, and its
        /// CommandType must already be Text, because this method never sets it.
        /// </summary>
        public void InsertInteger(string Name, int IntegerValue, SqlCommand theCommand)
        {
            theCommand.CommandText = "Insert Into Setup1  (Name,IntegerValue ) Values  (@Name,@IntegerValue)";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@Name", Name);
            theCommand.Parameters.AddWithValue("@IntegerValue", IntegerValue);
            theCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns IntegerValue from the first row with this Name, or 0 when that value is DBNull.
        /// When no row exists, the method inserts the name with value 0 on the same connection and
        /// returns 0.
        /// </summary>
        public int GetIdByName(string Setup1Name)
        {
            int Value = 0;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;

                    theCommand.CommandText = "select IntegerValue from Setup1 where Name=@Name";

                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@Name", Setup1Name);
                    try
                    {
                        theConnection.Open();

                        using (SqlDataReader theReader = theCommand.ExecuteReader())
                        {

                            theReader.Read();
                            if (theReader.HasRows)
                            {
                                int IntegerValueFeildIndex = theReader.GetOrdinal("IntegerValue");

                                if (!theReader.IsDBNull(IntegerValueFeildIndex)) Value = Convert.ToInt32(theReader[IntegerValueFeildIndex]);

                            }
                            else
                            {
                                // The reader must be closed before the insert runs, because the
                                // same connection and command are reused for it.
                                theReader.Close();
                                InsertInteger(Setup1Name, Value, theCommand);
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                }
            }
            return Value;
        }
    }
}
