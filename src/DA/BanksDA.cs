/*
 * Reads the Banks table, either one bank name by id or the full list of ids and names. As in
 * BankAccountsDA, one command and one connection live in fields, and each call reconfigures them
 * and closes the connection in finally. Calls on the same instance must therefore not overlap.
 */
using BridaRel.DATA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace BridaRel.DA
{
    public class BanksDA
    {
        private SqlCommand m_sqlcommand;
        private SqlConnection m_sqlconn;

        /// <summary>
        /// The 1800-second timeout and the "MyConstring" lookup are set once here for every query
        /// this instance runs.
        /// </summary>
        public BanksDA()
        {
            m_sqlcommand = new SqlCommand();
            m_sqlconn = new SqlConnection();

            m_sqlconn.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
            m_sqlcommand.Connection = m_sqlconn;
            m_sqlcommand.CommandTimeout = 1800;
        }

        /// <summary>
        /// Returns a BanksDATA with the given id and its name. If no row matches, the unchecked
        /// Read leaves no current row, IsDBNull throws, and the catch returns null.
        /// </summary>
        public BanksDATA GetBanksById(Int32 Bank_Id)
        {
            BanksDATA _BanksDATA = new BanksDATA();
            m_sqlcommand.CommandType = CommandType.Text;
            m_sqlcommand.CommandText = "select BankName from Banks where BankId=@id";
            m_sqlcommand.Parameters.Clear();
            m_sqlcommand.Parameters.AddWithValue("@id", Bank_Id);
            SqlDataReader dr = null;
            try
            {
                m_sqlconn.Open();
                dr = m_sqlcommand.ExecuteReader();
                dr.Read();
                int BankName = dr.GetOrdinal("BankName");
                _BanksDATA.BankId = Bank_Id;
                // GetString needs a character column; any other type throws, and that also ends in
                // a null result.
                if (!dr.IsDBNull(BankName)) _BanksDATA.BankName = dr.GetString(BankName);
                dr.Close();
            }
            catch (Exception ex)
            {
                // Open and ExecuteReader failures reach the caller; errors after the reader opens
                // yield null.
                if (dr == null) throw;
                dr.Close();
                _BanksDATA = null;
            }
            finally
            {
                m_sqlconn.Close();
            }
            return _BanksDATA;
        }

        /// <summary>
        /// Returns all banks as id/name pairs. An empty table gives an empty list, and any error
        /// reaches the caller.
        /// </summary>
        public List<BanksDATA> FindAllBanks()
        {
            List<BanksDATA> Temp_BanksDATA = new List<BanksDATA>();
            m_sqlcommand.CommandType = CommandType.Text;
            m_sqlcommand.CommandText = @" SELECT     TOP (100) PERCENT BankId, BankName   FROM         dbo.Banks ";
            m_sqlcommand.Parameters.Clear();
            try
            {
                m_sqlconn.Open();
                SqlDataReader dr = m_sqlcommand.ExecuteReader();
                while (dr.Read())
                {
                    BanksDATA _BanksDATA = new BanksDATA();

                    int BankId = dr.GetOrdinal("BankId");
                    int BankName = dr.GetOrdinal("BankName");

                    if (!dr.IsDBNull(BankId)) _BanksDATA.BankId = Convert.ToInt32(dr[BankId]);
                    if (!dr.IsDBNull(BankName)) _BanksDATA.BankName = dr[BankName].ToString();

                    Temp_BanksDATA.Add(_BanksDATA);

                }

                dr.Close();
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                m_sqlconn.Close();
            }
            return Temp_BanksDATA;
        }
    }
}
