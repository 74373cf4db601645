/*
 * Loads bank account records into BankAccountsDATA objects, either one account by id, joined with
 * Banks to bring in the bank name, or every row of BankAccounts. The constructor creates one
 * SqlCommand and one SqlConnection, keeps them in fields and sets the connection string and
 * timeout. Each method then replaces the command text and parameters, opens the connection and
 * closes it in a finally block. Because this state is shared, one instance can run only one query
 * at a time, so calls on the same instance must not overlap.
 */
using BridaRel.DATA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace BridaRel.DA
{
    public class BankAccountsDA
    {
        /// <summary>
        /// The same command object is reused by both methods, and its CommandText and Parameters
        /// are overwritten at the start of each call.
        /// </summary>
        private SqlCommand m_sqlcommand;
        /// <summary>
        /// Opened at the start of each query and closed in finally, so it is closed between calls.
        /// </summary>
        private SqlConnection m_sqlconn;

        public BankAccountsDA()
        {
            m_sqlcommand = new SqlCommand();
            m_sqlconn = new SqlConnection();

            m_sqlconn.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
            m_sqlcommand.Connection = m_sqlconn;
            // The timeout is in seconds, so 1800 lets a query run for 30 minutes before SqlClient
            // gives up.
            m_sqlcommand.CommandTimeout = 1800;
        }

        /// <summary>
        /// Returns the matching account, or null when no row matches or when any step fails after
        /// the reader has opened.
        /// </summary>
        public BankAccountsDATA GetById(Int32 BankAccount_Id)
        {
            BankAccountsDATA _BankAccountsDATA = new BankAccountsDATA();
            m_sqlcommand.CommandType = CommandType.Text;
            // Because of the inner join, an account whose BankId has no row in Banks is treated
            // the same as a missing id.
            m_sqlcommand.CommandText = "SELECT     dbo.BankAccounts.AccountId, dbo.BankAccounts.BankId, dbo.BankAccounts.CustomerId,  dbo.BankAccounts.AccountNumber,  dbo.BankAccounts.Col_Code, dbo.BankAccounts.Moien_Code,  dbo.BankAccounts.Tafzili_Code, dbo.BankAccounts.Jari_Hasaneh,  dbo.BankAccounts.Description, dbo.Banks.BankName,  dbo.BankAccounts.BranchName, dbo.BankAccounts.BranchNumber,  dbo.BankAccounts.Pos_Connected, dbo.BankAccounts.PosSerial,  dbo.BankAccounts.IsActive ,  dbo.BankAccounts.CartNumber, dbo.BankAccounts.SahebHesab , dbo.BankAccounts.Shaba,  dbo.BankAccounts.HasShaba  FROM         dbo.BankAccounts INNER JOIN       dbo.Banks ON dbo.BankAccounts.BankId = dbo.Banks.BankId  where AccountId=@AccountId";
            m_sqlcommand.Parameters.Clear();
            // AccountId is sent as a parameter, so the id is never spliced into the SQL text.
            m_sqlcommand.Parameters.AddWithValue("@AccountId", BankAccount_Id);
            SqlDataReader dr = null;
            try
            {
                m_sqlconn.Open();
                dr = m_sqlcommand.ExecuteReader();
                // The result of Read is not checked. If no row matches, GetOrdinal still works
                // from the schema, but the first IsDBNull call throws, and the catch turns that
                // into a null result.
                dr.Read();
                int BankId = dr.GetOrdinal("BankId");
                int BankName = dr.GetOrdinal("BankName");
                int BranchName = dr.GetOrdinal("BranchName");
                int BranchNumber = dr.GetOrdinal("BranchNumber");
                int CustomerId = dr.GetOrdinal("CustomerId");
                int AccountNumber = dr.GetOrdinal("AccountNumber");
                int Col_Code = dr.GetOrdinal("Col_Code");
                int Moien_Code = dr.GetOrdinal("Moien_Code");
                int Tafzili_Code = dr.GetOrdinal("Tafzili_Code");
                int Jari_Hasaneh = dr.GetOrdinal("Jari_Hasaneh");
                int Description = dr.GetOrdinal("Description");
                int Pos_Connected = dr.GetOrdinal("Pos_Connected");
                int PosSerial = dr.GetOrdinal("PosSerial");
                int IsActive = dr.GetOrdinal("IsActive");
                int CartNumber = dr.GetOrdinal("CartNumber");
                int SahebHesab = dr.GetOrdinal("SahebHesab");
                int Shaba = dr.GetOrdinal("Shaba");
                int HasShaba = dr.GetOrdinal("HasShaba");
                // AccountId is copied from the argument rather than read from the row.
                _BankAccountsDATA.AccountId = BankAccount_Id;

                // The typed getters need the column's SQL type to match exactly, for example int
                // for GetInt32 and bit for GetBoolean. A mismatch throws InvalidCastException,
                // which the catch also turns into a null return.
                if (!dr.IsDBNull(BankId)) _BankAccountsDATA.BankId = dr.GetInt32(BankId);
                if (!dr.IsDBNull(BranchName)) _BankAccountsDATA.BranchName = dr.GetString(BranchName);
                if (!dr.IsDBNull(BranchNumber)) _BankAccountsDATA.BranchNumber = dr.GetString(BranchNumber);
                if (!dr.IsDBNull(CustomerId)) _BankAccountsDATA.CustomerId = dr.GetInt32(CustomerId);
                if (!dr.IsDBNull(AccountNumber)) _BankAccountsDATA.AccountNumber = dr.GetString(AccountNumber);
                if (!dr.IsDBNull(Col_Code)) _BankAccountsDATA.Col_Code = dr.GetString(Col_Code);
                if (!dr.IsDBNull(Moien_Code)) _BankAccountsDATA.Moien_Code = dr.GetString(Moien_Code);
                if (!dr.IsDBNull(Tafzili_Code)) _BankAccountsDATA.Tafzili_Code = dr.GetString(Tafzili_Code);
                if (!dr.IsDBNull(Jari_Hasaneh)) _BankAccountsDATA.Jari_Hasaneh = dr.GetBoolean(Jari_Hasaneh);
                if (!dr.IsDBNull(Description)) _BankAccountsDATA.Description = dr.GetString(Description);
                if (!dr.IsDBNull(Pos_Connected)) _BankAccountsDATA.Pos_Connected = dr.GetBoolean(Pos_Connected);
                if (!dr.IsDBNull(PosSerial)) _BankAccountsDATA.PosSerial = dr.GetString(PosSerial);
                if (!dr.IsDBNull(IsActive)) _BankAccountsDATA.IsActive = dr.GetBoolean(IsActive);
                if (!dr.IsDBNull(CartNumber)) _BankAccountsDATA.CartNumber = dr.GetString(CartNumber);
                if (!dr.IsDBNull(SahebHesab)) _BankAccountsDATA.SahebHesab = dr.GetString(SahebHesab);
                if (!dr.IsDBNull(Shaba)) _BankAccountsDATA.Shaba = dr.GetString(Shaba);
                if (!dr.IsDBNull(HasShaba)) _BankAccountsDATA.HasShaba = dr.GetBoolean(HasShaba);

                dr.Close();
            }
            catch (Exception ex)
            {
                // Failures before the reader exists, such as Open or ExecuteReader throwing, reach
                // the caller. Failures after it exists are absorbed, and the method returns null.
                if (dr == null) throw;
                dr.Close();
                _BankAccountsDATA = null;
            }
            finally
            {
                // This runs on success and on failure alike, so the shared connection is always
                // closed before the next call opens it.
                m_sqlconn.Close();
            }
            return _BankAccountsDATA;
        }

        /// <summary>
        /// Returns every row of BankAccounts without the Banks join. BankName and PosSerial are not
        /// selected, so they are never filled here.
        /// </summary>
        public List<BankAccountsDATA> FindAllBankAccounts()
        {
            BanksDA _banksDA = new BanksDA();

            List<BankAccountsDATA> Temp_BankAccountsDATA = new List<BankAccountsDATA>();
            m_sqlcommand.CommandType = CommandType.Text;
            // ISNULL turns NULLs in most text and flag columns into '' or 0, which gives empty
            // strings and false. AccountId, BankId, CustomerId, BranchName, BranchNumber,
            // Jari_Hasaneh and Pos_Connected can still be NULL, and the IsDBNull checks below skip
            // them.
            m_sqlcommand.CommandText = @" SELECT     TOP (100) PERCENT AccountId, BankId , CustomerId , BranchName ,BranchNumber,ISNULL(AccountNumber,'') as AccountNumber ,ISNULL(Col_Code,'') as Col_Code,  ISNULL(Moien_Code,'') as Moien_Code ,ISNULL(Tafzili_Code,'') as  Tafzili_Code ,Jari_Hasaneh,  ISNULL(Description ,'') as Description  ,Pos_Connected , ISNULL(IsActive,0) as IsActive ,ISNULL(CartNumber,'') as CartNumber, ISNULL(SahebHesab,'') as SahebHesab , ISNULL(HasShaba,0) as HasShaba  ,ISNULL(Shaba,'') as  Shaba  FROM         dbo.BankAccounts ";
            m_sqlcommand.Parameters.Clear();
            try
            {
                m_sqlconn.Open();
                SqlDataReader dr = m_sqlcommand.ExecuteReader();
                while (dr.Read())
                {
                    BankAccountsDATA _BankAccountsDATA = new BankAccountsDATA();
                    // The ordinals are looked up again for every row, but they give the same
                    // positions each time.
                    int AccountId = dr.GetOrdinal("AccountId");
                    int BankId = dr.GetOrdinal("BankId");
                    int CustomerId = dr.GetOrdinal("CustomerId");
                    int BranchName = dr.GetOrdinal("BranchName");
                    int BranchNumber = dr.GetOrdinal("BranchNumber");
                    int AccountNumber = dr.GetOrdinal("AccountNumber");
                    int Col_Code = dr.GetOrdinal("Col_Code");
                    int Moien_Code = dr.GetOrdinal("Moien_Code");
                    int Tafzili_Code = dr.GetOrdinal("Tafzili_Code");
                    int Jari_Hasaneh = dr.GetOrdinal("Jari_Hasaneh");
                    int Description = dr.GetOrdinal("Description");
                    int Pos_Connected = dr.GetOrdinal("Pos_Connected");
                    int IsActive = dr.GetOrdinal("IsActive");
                    int CartNumber = dr.GetOrdinal("CartNumber");
                    int SahebHesab = dr.GetOrdinal("SahebHesab");
                    int HasShaba = dr.GetOrdinal("HasShaba");
                    int Shaba = dr.GetOrdinal("Shaba");

                    // Convert.ToInt32 and Convert.ToBoolean accept any convertible column type, so
                    // this path tolerates type differences that make GetById fail.
                    if (!dr.IsDBNull(AccountId)) _BankAccountsDATA.AccountId = Convert.ToInt32(dr[AccountId]);
                    if (!dr.IsDBNull(BankId)) _BankAccountsDATA.BankId = Convert.ToInt32(dr[BankId]);
                    if (!dr.IsDBNull(CustomerId)) _BankAccountsDATA.CustomerId = Convert.ToInt32(dr[CustomerId]);
                    if (!dr.IsDBNull(BranchName)) _BankAccountsDATA.BranchName = dr[BranchName].ToString();
                    if (!dr.IsDBNull(BranchNumber)) _BankAccountsDATA.BranchNumber = dr[BranchNumber].ToString();
                    if (!dr.IsDBNull(AccountNumber)) _BankAccountsDATA.AccountNumber = dr[AccountNumber].ToString();
                    if (!dr.IsDBNull(Col_Code)) _BankAccountsDATA.Col_Code = dr[Col_Code].ToString();
                    if (!dr.IsDBNull(Moien_Code)) _BankAccountsDATA.Moien_Code = dr[Moien_Code].ToString();
                    if (!dr.IsDBNull(Tafzili_Code)) _BankAccountsDATA.Tafzili_Code = dr[Tafzili_Code].ToString();
                    if (!dr.IsDBNull(Jari_Hasaneh)) _BankAccountsDATA.Jari_Hasaneh = Convert.ToBoolean(dr[Jari_Hasaneh]);
                    if (!dr.IsDBNull(Description)) _BankAccountsDATA.Description = dr[Description].ToString();
                    if (!dr.IsDBNull(Pos_Connected)) _BankAccountsDATA.Pos_Connected = Convert.ToBoolean(dr[Pos_Connected]);
                    if (!dr.IsDBNull(IsActive)) _BankAccountsDATA.IsActive = Convert.ToBoolean(dr[IsActive]);
                    if (!dr.IsDBNull(CartNumber)) _BankAccountsDATA.CartNumber = dr[CartNumber].ToString();
                    if (!dr.IsDBNull(SahebHesab)) _BankAccountsDATA.SahebHesab = dr[SahebHesab].ToString();
                    if (!dr.IsDBNull(HasShaba)) _BankAccountsDATA.HasShaba = Convert.ToBoolean(dr[HasShaba]);
                    if (!dr.IsDBNull(Shaba)) _BankAccountsDATA.Shaba = dr[Shaba].ToString();
                    Temp_BankAccountsDATA.Add(_BankAccountsDATA);
                }

                dr.Close();
            }
            catch (Exception ex)
            {
                // Every error reaches the caller, so unlike GetById this method never returns
                // null; an empty table gives an empty list.
                throw;
            }
            finally
            {
                m_sqlconn.Close();
            }
            return Temp_BankAccountsDATA;
        }


    }
}
