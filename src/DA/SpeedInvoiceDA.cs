/*
 * Reads and totals rows of the SpeedInvoice table in SQL Server, deletes pending invoices along
 * with their dependent rows, and turns one user's daily sales into production invoices. Each query
 * method opens its own SqlConnection from the configured connection string and runs one text
 * command. It then maps the reader into DTOs or into a single scalar that starts at zero. The
 * delete methods first read invoice ids and close the reader. They then delete each id through the
 * same SqlCommand inside one transaction, and finish with a separate sweep of the user's 'C'
 * invoices. AutoRestTolid feeds FindForooshRoozanehDTO's grouped sales lines through the formula,
 * setting and purchase-price lookups, and inserts one production invoice per line whose product
 * has a 'T' formula.
 */
using BridaRel.DATA;
using BridaRel.DTO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;


namespace BridaRel.DA
{
    /// <summary>
    /// The class holds no state except the connection string. Methods share no connection or
    /// transaction with one another, except that Delete works on the command its caller hands it.
    /// </summary>
    public class SpeedInvoiceDA
    {
        /// <summary>
        /// Set once by the constructor. Every method builds a new SqlConnection from it and
        /// disposes that connection in a using block.
        /// </summary>
        private String _ConSTR;
        public SpeedInvoiceDA()
        {
            // The ConnectionStrings indexer returns null for an unknown name, so a missing
            // "MyConstring" entry throws NullReferenceException here, at construction, rather than
            // at the first query.
            _ConSTR = System.Configuration.ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }


        /// <summary>
        /// Returns one DTO per invoice joined to its customer and user. Criteria is appended
        /// verbatim after the last join, so it must be SQL text that starts with a space and a
        /// clause such as WHERE or ORDER BY. An empty string returns every invoice. The inner joins
        /// drop invoices whose CustomerId or UserId has no matching row.
        /// </summary>
        public List<SpeedInvoiceDTO> FindAllSpeedInvoiceKolli(String Criteria)
        {
            // Used only to turn each row's Gregorian StartDate into the Shamsi value stored on the
            // DTO.
            CommonDA TheCommonDA = new CommonDA();

            List<SpeedInvoiceDTO> list = new List<SpeedInvoiceDTO>();
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;

                    // The query is built from fragments that each start or end with a space, so
                    // the appended pieces do not run together into invalid SQL.
                    theCommand.CommandText = " SELECT     dbo.SpeedInvoice.SpeedInvoiceId, dbo.Customer.FullName,  dbo.SpeedInvoice.StartDate, dbo.SpeedInvoice.StartTime,";
                    theCommand.CommandText += " dbo.SpeedInvoice.FNaghd,  dbo.SpeedInvoice.Fcart, dbo.SpeedInvoice.FNesieh, dbo.SpeedInvoice.TotalPrice, dbo.Users.UserName ";
                    theCommand.CommandText += " FROM   dbo.SpeedInvoice INNER JOIN       dbo.Customer ON dbo.SpeedInvoice.CustomerId = dbo.Customer.CustomerId INNER JOIN  ";
                    theCommand.CommandText += "  dbo.Users ON dbo.SpeedInvoice.UserId = dbo.Users.UserId ";
                    theCommand.CommandText += Criteria;

                    // No parameters are added after this Clear. Any value in Criteria must
                    // therefore be literal text, because an @name inside it would reach SQL Server
                    // undeclared and fail.
                    theCommand.Parameters.Clear();


                    try
                    {
                        theConnection.Open();
                        SqlDataReader dr = theCommand.ExecuteReader();

                        // Ordinals are resolved once before the loop. GetOrdinal throws
                        // IndexOutOfRangeException if a name here stops matching a column or alias
                        // in the SELECT list.
                        int theOrdinal_SpeedInvoice_Id = dr.GetOrdinal("SpeedInvoiceId");
                        int theOrdinal_FullName = dr.GetOrdinal("FullName");
                        int theOrdinal_StartDate = dr.GetOrdinal("StartDate");
                        int theOrdinal_StartTime = dr.GetOrdinal("StartTime");
                        int theOrdinal_FNaghd = dr.GetOrdinal("FNaghd");
                        int theOrdinal_Fcart = dr.GetOrdinal("Fcart");
                        int theOrdinal_FNesieh = dr.GetOrdinal("FNesieh");
                        int theOrdinal_TotalPrice = dr.GetOrdinal("TotalPrice");
                        int theOrdinal_UserName = dr.GetOrdinal("UserName");
                        
                        while (dr.Read())
                        {
                            SpeedInvoiceDTO theSpeedInvoice = new   SpeedInvoiceDTO();

                            // Every column is null-checked before conversion. A NULL leaves that
                            // property at whatever default SpeedInvoiceDTO gives it, instead of
                            // throwing from Convert on DBNull.
                            if (!dr.IsDBNull(theOrdinal_SpeedInvoice_Id))
                                theSpeedInvoice.SpeedInvoiceId = Convert.ToInt32(dr[theOrdinal_SpeedInvoice_Id]);
                            if (!dr.IsDBNull(theOrdinal_FullName))
                                theSpeedInvoice.FullName = Convert.ToString(dr[theOrdinal_FullName]);
                            if (!dr.IsDBNull(theOrdinal_StartDate))
                            {
                                // Unlike FindTaeedSeparateByDate and FindVasetehOuterTasvieh,
                                // which keep the DateTime, this list exposes StartDate as the
                                // Shamsi value returned by MiladiToShamsi.
                                DateTime MyDatetime = Convert.ToDateTime(dr[theOrdinal_StartDate]);
                                theSpeedInvoice.StartDate = TheCommonDA.MiladiToShamsi(MyDatetime);
                            }
                            if (!dr.IsDBNull(theOrdinal_StartTime))
                                theSpeedInvoice.StartTime = Convert.ToString(dr[theOrdinal_StartTime]);
                            if (!dr.IsDBNull(theOrdinal_FNaghd))
                                theSpeedInvoice.FNaghd = Convert.ToDecimal(dr[theOrdinal_FNaghd]);
                            if (!dr.IsDBNull(theOrdinal_Fcart))
                                theSpeedInvoice.Fcart = Convert.ToDecimal(dr[theOrdinal_Fcart]);
                            if (!dr.IsDBNull(theOrdinal_FNesieh))
                                theSpeedInvoice.FNesieh = Convert.ToDecimal(dr[theOrdinal_FNesieh]);
                            if (!dr.IsDBNull(theOrdinal_TotalPrice))
                                theSpeedInvoice.TotalPrice = Convert.ToDecimal(dr[theOrdinal_TotalPrice]);
                            if (!dr.IsDBNull(theOrdinal_UserName))
                                theSpeedInvoice.UserName = Convert.ToString(dr[theOrdinal_UserName]);
                            
                            

                            // Rows are added in the order the reader returns them, so any ordering
                            // comes only from an ORDER BY in Criteria.
                            list.Add(theSpeedInvoice);
                        }

                        // The reader is disposed only on the success path. When an exception
                        // escapes earlier, the connection's using block still closes the
                        // connection it was reading from.
                        dr.Dispose();
                    }
                    catch (Exception ec)
                    {
                        // Rethrows with the original stack trace. The catch adds no handling, so
                        // callers receive the SqlException or conversion exception unchanged.
                        throw;
                    }//catch

                }
            }

            return list;
        }//FindAllSpeedInvoiceKolli

        /// <summary>
        /// Counts invoices per StartDate and user, over rows whose InvoiceType equals the argument
        /// or is 'W'. Results are ordered by date, then user id. For example, user 3 with two
        /// invoices on a day and user 5 with one invoice on that day yield the adjacent rows (day,
        /// 3, 2) and (day, 5, 1).
        /// </summary>
        public List<TaeedSeparateByDateDTO> FindTaeedSeparateByDate(String InvoiceType)
        {
            List<TaeedSeparateByDateDTO> list = new List<TaeedSeparateByDateDTO>();
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = "SELECT     TOP (100) PERCENT dbo.SpeedInvoice.UserId,  dbo.Users.UserName, dbo.SpeedInvoice.StartDate, COUNT(dbo.SpeedInvoice.SpeedInvoiceId)  ";
                    theCommand.CommandText += "        AS FewSpeedInvoice   FROM         dbo.SpeedInvoice INNER JOIN    dbo.Users ON dbo.SpeedInvoice.UserId = dbo.Users.UserId  ";
                    // 'W' rows are counted whatever type is passed. A null or empty InvoiceType
                    // therefore still returns the 'W' counts, plus any rows with an empty type.
                    theCommand.CommandText += " WHERE     (dbo.SpeedInvoice.InvoiceType = @InvoiceType OR  dbo.SpeedInvoice.InvoiceType = 'W') ";
                    theCommand.CommandText += " GROUP BY dbo.SpeedInvoice.StartDate, dbo.SpeedInvoice.UserId, dbo.Users.UserName ";
                    // The ORDER BY keeps all users of one day together, so callers can walk the
                    // list day by day.
                    theCommand.CommandText += "   ORDER BY dbo.SpeedInvoice.StartDate, dbo.SpeedInvoice.UserId, dbo.Users.UserName ";

                    theCommand.Parameters.Clear();
                    // The ?? "" matters because AddWithValue with a null value leaves the
                    // parameter without a value, and SQL Server then rejects the command as
                    // missing the parameter.
                    theCommand.Parameters.AddWithValue("@InvoiceType", InvoiceType ?? "");


                    try
                    {
                        theConnection.Open();
                        SqlDataReader dr = theCommand.ExecuteReader();

                        int theOrdinal_UserId = dr.GetOrdinal("UserId");
                        int theOrdinal_UserName = dr.GetOrdinal("UserName");
                        int theOrdinal_StartDate = dr.GetOrdinal("StartDate");
                        int theOrdinal_FewSpeedInvoice = dr.GetOrdinal("FewSpeedInvoice");

                        while (dr.Read())
                        {
                            TaeedSeparateByDateDTO TaeedByDate = new TaeedSeparateByDateDTO();

                            if (!dr.IsDBNull(theOrdinal_UserId))
                                TaeedByDate.UserId = Convert.ToInt32(dr[theOrdinal_UserId]);
                            if (!dr.IsDBNull(theOrdinal_UserName))
                                TaeedByDate.UserName = Convert.ToString(dr[theOrdinal_UserName]);
                            if (!dr.IsDBNull(theOrdinal_StartDate))
                                TaeedByDate.StartDate = Convert.ToDateTime(dr[theOrdinal_StartDate]);
                            if (!dr.IsDBNull(theOrdinal_FewSpeedInvoice))
                                TaeedByDate.FewSpeedInvoice = Convert.ToInt32(dr[theOrdinal_FewSpeedInvoice]);

                            list.Add(TaeedByDate);
                        }

                        dr.Dispose();
                    }
                    catch (Exception ec)
                    {
                        throw;
                    }//catch

                }
            }

            return list;
        }//FindTaeedSeparateByDate

        /// <summary>
        /// Returns how many invoices with StatusId 2 exist for one user, one InvoiceType and one
        /// day. The caller passes the day as a Shamsi string. Unlike FindTaeedSeparateByDate, 'W'
        /// rows are not added, so only the exact type is counted.
        /// </summary>
        public Int32 FindFewMovaghatSeparateByDate(String InvoiceType, Int32 UserId,String ShamsiDate)
        {
            Int32 Few = 0;
            CommonDA TheCommonDA = new CommonDA();
            // The Shamsi string is converted before the connection opens, and the resulting
            // DateTime is bound as @StartDate for an equality match on StartDate.
            DateTime MiladiDate = TheCommonDA.ShamsiToMiladi(ShamsiDate);
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    // COUNT without GROUP BY always produces exactly one row, even when nothing
                    // matches. That is why the single unchecked Read below always lands on a row,
                    // and why zero matches return 0.
                    theCommand.CommandText = "SELECT     TOP (100) PERCENT COUNT(SpeedInvoiceId) AS FewMovaghatSpeedInvoice  ";
                    theCommand.CommandText += "  FROM         dbo.SpeedInvoice  WHERE     (InvoiceType = @InvoiceType) AND (StatusId = 2) ";
                    theCommand.CommandText += " AND (UserId=@UserId) AND (StartDate=@StartDate)";
                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@UserId", UserId);
                    theCommand.Parameters.AddWithValue("@InvoiceType", InvoiceType ?? "");
                    theCommand.Parameters.AddWithValue("@StartDate", MiladiDate);
                    
                    try
                    {
                        theConnection.Open();
                        SqlDataReader dr = theCommand.ExecuteReader();

                        int theOrdinal_FewMovaghatSpeedInvoice = dr.GetOrdinal("FewMovaghatSpeedInvoice");

                        // The return value of Read is not checked; the one-row guarantee of the
                        // COUNT query makes that sufficient.
                        dr.Read();
                            
                            // COUNT never yields NULL, so this check only guards the conversion.
                            // Few keeps its initial 0 solely when the count itself is 0.
                            if (!dr.IsDBNull(theOrdinal_FewMovaghatSpeedInvoice))
                                Few = Convert.ToInt32(dr[theOrdinal_FewMovaghatSpeedInvoice]);
                        
                        dr.Dispose();
                    }
                    catch (Exception ec)
                    {
                        throw;
                    }//catch

                }
            }

            return Few;
        }//FindFewMovaghatSeparateByDate

        /// <summary>
        /// Sums SubTotalPrice over one user's StatusId 1 invoices of one type. An inclusive
        /// StartDate range applies when both date strings are non-empty. The date strings are bound
        /// as text and converted by SQL Server when compared with StartDate, so they must be in a
        /// format the server accepts. The Sum methods that follow share this same shape and differ
        /// only in the summed column or filter.
        /// </summary>
        public Decimal SumSubTotalPriceOfUserId(Int32 User_Id, String InvoiceType, String MiladiFromDate, String MiladiToDate)
        {
            Decimal Cost;
            // Cost stays 0 when no invoice matches. SUM over zero rows returns NULL, and the
            // IsDBNull check below then skips the assignment.
            Cost = 0;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = " SELECT  SUM(SubTotalPrice) AS mySum  FROM         dbo.SpeedInvoice  WHERE     (UserId = @UserId) AND (StatusId=1) AND (InvoiceType=@InvoiceType )";
                    // Both bounds are required. A from date with an empty to date drops the date
                    // filter entirely and sums over all dates.
                    if (MiladiFromDate != "" && MiladiToDate != "")
                        theCommand.CommandText += " AND (dbo.SpeedInvoice.StartDate>=@FromDate) AND (dbo.SpeedInvoice.StartDate<=@ToDate)";
                            
                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@UserId", User_Id);
                    theCommand.Parameters.AddWithValue("@InvoiceType",InvoiceType);
                    // The date parameters are added even when the filter is omitted. SQL Server
                    // accepts declared parameters that the statement never references, so this
                    // does not fail.
                    theCommand.Parameters.AddWithValue("@FromDate", MiladiFromDate ?? "");
                    theCommand.Parameters.AddWithValue("@ToDate", MiladiToDate ?? "");
                    

                    try
                    {
                        theConnection.Open();
                        SqlDataReader dr = theCommand.ExecuteReader();
                        // An aggregate without GROUP BY returns one row, so Read succeeds before
                        // GetOrdinal and the value read.
                        dr.Read();
                        int theOrdinal_mySum = dr.GetOrdinal("mySum");
                       
                    

                        if (!dr.IsDBNull(theOrdinal_mySum))
                            Cost = Convert.ToDecimal(dr[theOrdinal_mySum]);

                        

                        dr.Dispose();
                    }
                    catch (Exception ec)
                    {
                        throw;
                    }//catch

                }
            }

            return Cost;
        }//SumSubTotalPriceOfUserId
        /// <summary>
        /// Same pattern as SumSubTotalPriceOfUserId, summing TotalCharge over one user's StatusId 1
        /// invoices of one type, with the optional inclusive date range.
        /// </summary>
        public Decimal SumChargeOfUserId(Int32 User_Id, String InvoiceType, String MiladiFromDate, String MiladiToDate)
        {
            Decimal Cost;
            Cost = 0;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    // A row whose TotalCharge is NULL is ignored by SUM. If every matching row is
                    // NULL, the result is NULL and 0 is returned.
                    theCommand.CommandText = " SELECT  SUM(TotalCharge) AS mySum  FROM         dbo.SpeedInvoice  WHERE     (UserId = @UserId) AND (StatusId=1) AND (InvoiceType=@InvoiceType )";
                    if (MiladiFromDate != "" && MiladiToDate != "")
                        theCommand.CommandText += " AND (dbo.SpeedInvoice.StartDate>=@FromDate) AND (dbo.SpeedInvoice.StartDate<=@ToDate)";

                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@UserId", User_Id );
                    theCommand.Parameters.AddWithValue("@InvoiceType", InvoiceType);
                    theCommand.Parameters.AddWithValue("@FromDate", MiladiFromDate ?? "");
                    theCommand.Parameters.AddWithValue("@ToDate", MiladiToDate ?? "");


                    try
                    {
                        theConnection.Open();
                        SqlDataReader dr = theCommand.ExecuteReader();
                        dr.Read();
                        int theOrdinal_mySum = dr.GetOrdinal("mySum");



                        if (!dr.IsDBNull(theOrdinal_mySum))
                            Cost = Convert.ToDecimal(dr[theOrdinal_mySum]);



                        dr.Dispose();
                    }
                    catch (Exception ec)
                    {
                        throw;
                    }//catch

                }
            }

            return Cost;
        }//SumChargeOfUserId
        /// <summary>
        /// Same pattern, summing TotalDiscount over one user's StatusId 1 invoices of one type,
        /// with the same both-or-neither date range.
        /// </summary>
        public Decimal SumKosoratOfUserId(Int32 User_Id, String _InvoiceType, String _MiladiFromDate, String _MiladiToDate)
        {
            Decimal Cost;
            Cost = 0;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = " SELECT  SUM(TotalDiscount) AS mySum  FROM         dbo.SpeedInvoice  WHERE   (UserId = @UserId) AND (StatusId=1) AND (InvoiceType=@InvoiceType )";
                    if (_MiladiFromDate != "" && _MiladiToDate != "")
                        theCommand.CommandText += " AND (dbo.SpeedInvoice.StartDate>=@FromDate) AND (dbo.SpeedInvoice.StartDate<=@ToDate)";

                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@UserId", User_Id);
                    theCommand.Parameters.AddWithValue("@InvoiceType", _InvoiceType);
                    theCommand.Parameters.AddWithValue("@FromDate", _MiladiFromDate ?? "");
                    theCommand.Parameters.AddWithValue("@ToDate", _MiladiToDate ?? "");


                    try
                    {
                        theConnection.Open();
                        SqlDataReader dr = theCommand.ExecuteReader();
                        dr.Read();
                        int theOrdinal_mySum = dr.GetOrdinal("mySum");



                        if (!dr.IsDBNull(theOrdinal_mySum))
                            Cost = Convert.ToDecimal(dr[theOrdinal_mySum]);



                        dr.Dispose();
                    }
                    catch (Exception ec)
                    {
                        throw;
                    }//catch

                }
            }

            return Cost;
        }//SumKosoratOfUserId

        /// <summary>
        /// Same pattern, summing GerdShodeh over one user's StatusId 1 invoices of one type, with
        /// the same both-or-neither date range.
        /// </summary>
        public Decimal SumGerdShodehOfUserId(Int32 User_Id, String _InvoiceType, String _MiladiFromDate, String _MiladiToDate)
        {
            Decimal Cost;
            Cost = 0;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = " SELECT  SUM(GerdShodeh) AS mySum  FROM         dbo.SpeedInvoice  WHERE   (UserId = @UserId) AND (StatusId=1) AND (InvoiceType=@InvoiceType )";
                    if (_MiladiFromDate != "" && _MiladiToDate != "")
                        theCommand.CommandText += " AND (dbo.SpeedInvoice.StartDate>=@FromDate) AND (dbo.SpeedInvoice.StartDate<=@ToDate)";

                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@UserId", User_Id);
                    theCommand.Parameters.AddWithValue("@InvoiceType", _InvoiceType);
                    theCommand.Parameters.AddWithValue("@FromDate", _MiladiFromDate ?? "");
                    theCommand.Parameters.AddWithValue("@ToDate", _MiladiToDate ?? "");


                    try
                    {
                        theConnection.Open();
                        SqlDataReader dr = theCommand.ExecuteReader();
                        dr.Read();
                        int theOrdinal_mySum = dr.GetOrdinal("mySum");



                        if (!dr.IsDBNull(theOrdinal_mySum))
                            Cost = Convert.ToDecimal(dr[theOrdinal_mySum]);



                        dr.Dispose();
                    }
                    catch (Exception ec)
                    {
                        throw;
                    }//catch

                }
            }

            return Cost;
        }//SumGerdShodehOfUserId
        /// <summary>
        /// Sums FNaghd over all of one user's 'W' invoices within the optional date range. There is
        /// no type parameter and no StatusId filter, so 'W' rows of every status count.
        /// </summary>
        public Decimal SumNaghdBarghashtiOfUserId( Int32 User_Id, String _MiladiFromDate, String _MiladiToDate)
        {
            Decimal Cost;
            Cost = 0;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    // The 'W' type is a literal in the SQL, so only the user and date parameters
                    // are bound below.
                    theCommand.CommandText = " SELECT  SUM(FNaghd) AS mySum  FROM         dbo.SpeedInvoice  WHERE     (UserId = @UserId) AND (InvoiceType='W' )";
                    if (_MiladiFromDate != "" && _MiladiToDate != "")
                        theCommand.CommandText += " AND (dbo.SpeedInvoice.StartDate>=@FromDate) AND (dbo.SpeedInvoice.StartDate<=@ToDate)";

                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@UserId", User_Id);
                    theCommand.Parameters.AddWithValue("@FromDate", _MiladiFromDate ?? "");
                    theCommand.Parameters.AddWithValue("@ToDate", _MiladiToDate ?? "");
                    


                    try
                    {
                        theConnection.Open();
                        SqlDataReader dr = theCommand.ExecuteReader();
                        dr.Read();
                        int theOrdinal_mySum = dr.GetOrdinal("mySum");



                        if (!dr.IsDBNull(theOrdinal_mySum))
                            Cost = Convert.ToDecimal(dr[theOrdinal_mySum]);



                        dr.Dispose();
                    }
                    catch (Exception ec)
                    {
                        throw;
                    }//catch

                }
            }

            return Cost;
        }//SumNaghdBarghashtiOfUserId
        /// <summary>
        /// Sums FNaghd over one user's StatusId 1 invoices of the given type. This is the same
        /// column SumNaghdBarghashtiOfUserId totals for 'W' rows, but here the status filter
        /// applies.
        /// </summary>
        public Decimal SumNaghdOfUserId(Int32 User_Id, String _InvoiceType, String _MiladiFromDate, String _MiladiToDate)
        {
            Decimal Cost;
            Cost = 0;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = " SELECT  SUM(FNaghd) AS mySum  FROM         SpeedInvoice  WHERE     (UserId = @UserId) AND (StatusId=1) AND (InvoiceType=@InvoiceType )";
                    if (_MiladiFromDate != "" && _MiladiToDate != "")
                        theCommand.CommandText += " AND (dbo.SpeedInvoice.StartDate>=@FromDate) AND (dbo.SpeedInvoice.StartDate<=@ToDate)";

                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@UserId", User_Id);
                    theCommand.Parameters.AddWithValue("@InvoiceType", _InvoiceType);
                    theCommand.Parameters.AddWithValue("@FromDate", _MiladiFromDate ?? "");
                    theCommand.Parameters.AddWithValue("@ToDate", _MiladiToDate ?? "");


                    try
                    {
                        theConnection.Open();
                        SqlDataReader dr = theCommand.ExecuteReader();
                        dr.Read();
                        int theOrdinal_mySum = dr.GetOrdinal("mySum");



                        if (!dr.IsDBNull(theOrdinal_mySum))
                            Cost = Convert.ToDecimal(dr[theOrdinal_mySum]);



                        dr.Dispose();
                    }
                    catch (Exception ec)
                    {
                        throw;
                    }//catch

                }
            }

            return Cost;
        }//SumNaghdOfUserId
        /// <summary>
        /// Same pattern, summing Fnesieh over one user's StatusId 1 invoices of one type within the
        /// optional date range.
        /// </summary>
        public Decimal SumNesiehOfUserId(Int32 User_Id, String _InvoiceType, String _MiladiFromDate, String _MiladiToDate)
        {
            Decimal Cost;
            Cost = 0;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = " SELECT  SUM(Fnesieh) AS mySum  FROM         SpeedInvoice  WHERE     (UserId = @UserId) AND (StatusId=1) AND (InvoiceType=@InvoiceType )";
                    if (_MiladiFromDate != "" && _MiladiToDate != "")
                        theCommand.CommandText += " AND (dbo.SpeedInvoice.StartDate>=@FromDate) AND (dbo.SpeedInvoice.StartDate<=@ToDate)";

                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@UserId", User_Id);
                    theCommand.Parameters.AddWithValue("@InvoiceType", _InvoiceType);
                    theCommand.Parameters.AddWithValue("@FromDate", _MiladiFromDate ?? "");
                    theCommand.Parameters.AddWithValue("@ToDate", _MiladiToDate ?? "");


                    try
                    {
                        theConnection.Open();
                        SqlDataReader dr = theCommand.ExecuteReader();
                        dr.Read();
                        int theOrdinal_mySum = dr.GetOrdinal("mySum");



                        if (!dr.IsDBNull(theOrdinal_mySum))
                            Cost = Convert.ToDecimal(dr[theOrdinal_mySum]);



                        dr.Dispose();
                    }
                    catch (Exception ec)
                    {
                        throw;
                    }//catch

                }
            }

            return Cost;
        }//SumNesiehOfUserId

        /// <summary>
        /// Sums Bon minus BonBes row by row. With rows (100, 30) and (50, NULL) the result is 70,
        /// because the NULL makes the second difference NULL and SUM skips it.
        /// </summary>
        public Decimal SumBonOfUserId(Int32 User_Id, String _InvoiceType, String _MiladiFromDate, String _MiladiToDate)
        {
            Decimal Cost;
            Cost = 0;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = " SELECT  SUM(Bon- BonBes) AS mySum  FROM         SpeedInvoice  WHERE     (UserId = @UserId) AND (StatusId=1) AND (InvoiceType=@InvoiceType )";
                    if (_MiladiFromDate != "" && _MiladiToDate != "")
                        theCommand.CommandText += " AND (dbo.SpeedInvoice.StartDate>=@FromDate) AND (dbo.SpeedInvoice.StartDate<=@ToDate)";

                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@UserId", User_Id);
                    theCommand.Parameters.AddWithValue("@InvoiceType", _InvoiceType);
                    theCommand.Parameters.AddWithValue("@FromDate", _MiladiFromDate ?? "");
                    theCommand.Parameters.AddWithValue("@ToDate", _MiladiToDate ?? "");


                    try
                    {
                        theConnection.Open();
                        SqlDataReader dr = theCommand.ExecuteReader();
                        dr.Read();
                        int theOrdinal_mySum = dr.GetOrdinal("mySum");



                        if (!dr.IsDBNull(theOrdinal_mySum))
                            Cost = Convert.ToDecimal(dr[theOrdinal_mySum]);



                        dr.Dispose();
                    }
                    catch (Exception ec)
                    {
                        throw;
                    }//catch

                }
            }

            return Cost;
        }//SumBonOfUserId

        /// <summary>
        /// ISNULL turns a NULL Fcart into 0, so such rows add nothing instead of being skipped.
        /// Zero matching rows still give a NULL sum, and Cost then stays 0.
        /// </summary>
        public Decimal SumCartOfUserId(Int32 User_Id, String _InvoiceType, String _MiladiFromDate, String _MiladiToDate)
        {
            Decimal Cost;
            Cost = 0;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = " SELECT  SUM(ISNULL(Fcart, 0)) AS mySum  FROM         SpeedInvoice  WHERE     (UserId = @UserId) AND (StatusId=1) AND (InvoiceType=@InvoiceType )";
                    if (_MiladiFromDate != "" && _MiladiToDate != "")
                        theCommand.CommandText += " AND (dbo.SpeedInvoice.StartDate>=@FromDate) AND (dbo.SpeedInvoice.StartDate<=@ToDate)";

                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@UserId", User_Id);
                    theCommand.Parameters.AddWithValue("@InvoiceType", _InvoiceType);
                    theCommand.Parameters.AddWithValue("@FromDate", _MiladiFromDate ?? "");
                    theCommand.Parameters.AddWithValue("@ToDate", _MiladiToDate ?? "");


                    try
                    {
                        theConnection.Open();
                        SqlDataReader dr = theCommand.ExecuteReader();
                        dr.Read();
                        int theOrdinal_mySum = dr.GetOrdinal("mySum");



                        if (!dr.IsDBNull(theOrdinal_mySum))
                            Cost = Convert.ToDecimal(dr[theOrdinal_mySum]);



                        dr.Dispose();
                    }
                    catch (Exception ec)
                    {
                        throw;
                    }//catch

                }
            }

            return Cost;
        }//SumCartOfUserId

        /// <summary>
        /// Lists invoices with Outer_Order 1 and a positive FNesieh that have a Vaseteh. Each row
        /// carries the customer and Vaseteh names, the customer's region, its HazinehPeik and the
        /// invoice's user. Criteria is appended after the fixed WHERE conditions, so it must start
        /// with a space and either AND or ORDER BY.
        /// </summary>
        public List<VasetehOuterStatusDTO> FindVasetehOuterTasvieh(String Criteria)
        {
            List<VasetehOuterStatusDTO> list = new List<VasetehOuterStatusDTO>();
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    // Customer is joined twice: dbo.Customer supplies the invoice's customer, and
                    // the alias Customer_1 supplies the Vaseteh's name. The aliases CustomerName
                    // and VasetehName keep the two FullName columns apart.
                    theCommand.CommandText = "SELECT     dbo.SpeedInvoice.SpeedInvoiceId, dbo.SpeedInvoice.StartDate, dbo.Customer.FullName AS CustomerName, Customer_1.FullName AS VasetehName, ";
                    theCommand.CommandText += " dbo.SpeedInvoice.FNesieh, dbo.SpeedInvoiceVaseteh.VasetehId, dbo.Customer.RegionId , dbo.Region.RegionName, dbo.Region.HazinehPeik ,dbo.SpeedInvoice.UserId ";
                    theCommand.CommandText += " FROM         dbo.SpeedInvoice INNER JOIN        dbo.Customer ON dbo.SpeedInvoice.CustomerId = dbo.Customer.CustomerId LEFT OUTER JOIN ";
                    theCommand.CommandText += "         dbo.SpeedInvoiceVaseteh ON dbo.SpeedInvoice.SpeedInvoiceId = dbo.SpeedInvoiceVaseteh.SpeedInvoiceId LEFT OUTER JOIN ";
                    theCommand.CommandText += "        dbo.Customer AS Customer_1 ON dbo.SpeedInvoiceVaseteh.VasetehId = Customer_1.CustomerId  LEFT OUTER JOIN";
                    // Region is left-joined, so a customer without a region still appears, with
                    // RegionName and HazinehPeik NULL and left at the DTO defaults.
                    theCommand.CommandText += "       dbo.Region  ON dbo.Region.RegionId = dbo.Customer.RegionId ";
                    theCommand.CommandText += " WHERE     (dbo.SpeedInvoice.Outer_Order = 1) AND ( dbo.SpeedInvoice.FNesieh > 0 )";
                    // A NULL VasetehId from the left join fails "> 0", so invoices with no
                    // SpeedInvoiceVaseteh row are excluded. An invoice with several Vaseteh rows
                    // appears once for each of them.
                    theCommand.CommandText += "        AND (dbo.SpeedInvoiceVaseteh.VasetehId > 0) ";
                    theCommand.CommandText += Criteria;
                    // No parameters are bound, so Criteria must carry literal values.
                    theCommand.Parameters.Clear();

                    try
                    {
                        theConnection.Open();
                        SqlDataReader dr = theCommand.ExecuteReader();

                        int theOrdinal_SpeedInvoice_Id = dr.GetOrdinal("SpeedInvoiceId");
                        int theOrdinal_StartDate = dr.GetOrdinal("StartDate");
                        int theOrdinal_CustomerName = dr.GetOrdinal("CustomerName");
                        int theOrdinal_VasetehName = dr.GetOrdinal("VasetehName");
                        int theOrdinal_FNesieh = dr.GetOrdinal("FNesieh");
                        int theOrdinal_VasetehId = dr.GetOrdinal("VasetehId");
                        int theOrdinal_RegionId = dr.GetOrdinal("RegionId");
                        int theOrdinal_RegionName = dr.GetOrdinal("RegionName");
                        int theOrdinal_HazinehPeik = dr.GetOrdinal("HazinehPeik");
                        int theOrdinal_UserId = dr.GetOrdinal("UserId");
                       

                        while (dr.Read())
                        {
                            VasetehOuterStatusDTO theVOStatus = new VasetehOuterStatusDTO();

                            if (!dr.IsDBNull(theOrdinal_SpeedInvoice_Id))
                                theVOStatus.SpeedInvoiceId = Convert.ToInt32(dr[theOrdinal_SpeedInvoice_Id]);
                            // StartDate is returned as a DateTime, not converted to Shamsi.
                            if (!dr.IsDBNull(theOrdinal_StartDate))
                                theVOStatus.StartDate = Convert.ToDateTime(dr[theOrdinal_StartDate]);
                            if (!dr.IsDBNull(theOrdinal_CustomerName))
                                theVOStatus.CustomerName = Convert.ToString(dr[theOrdinal_CustomerName]);
                            if (!dr.IsDBNull(theOrdinal_VasetehName))
                                theVOStatus.VasetehName = Convert.ToString(dr[theOrdinal_VasetehName]);
                            if (!dr.IsDBNull(theOrdinal_FNesieh))
                                theVOStatus.FNesieh = Convert.ToDecimal(dr[theOrdinal_FNesieh]);
                            if (!dr.IsDBNull(theOrdinal_VasetehId))
                                theVOStatus.VasetehId = Convert.ToInt32(dr[theOrdinal_VasetehId]);
                            if (!dr.IsDBNull(theOrdinal_RegionId))
                                theVOStatus.RegionId = Convert.ToInt32(dr[theOrdinal_RegionId]);
                            if (!dr.IsDBNull(theOrdinal_RegionName))
                                theVOStatus.RegionName = Convert.ToString(dr[theOrdinal_RegionName]);
                            if (!dr.IsDBNull(theOrdinal_HazinehPeik))
                                theVOStatus.HazinehPeik = Convert.ToDecimal(dr[theOrdinal_HazinehPeik]);
                            if (!dr.IsDBNull(theOrdinal_UserId))
                                theVOStatus.UserId = Convert.ToInt32(dr[theOrdinal_UserId]);
                            
                            

                            list.Add(theVOStatus);
                        }

                        dr.Dispose();
                    }
                    catch (Exception ec)
                    {
                        throw;
                    }//catch

                }
            }

            return list;
        }//FindVasetehOuterTasvieh
        /// <summary>
        /// Deletes one user's StatusId 2 invoices whose type is the given one or 'C', optionally
        /// limited to one StartDate, together with their items, adjustments and Vaseteh rows, all
        /// in one transaction. Afterwards DeleteTempFromPocketPc removes every remaining 'C'
        /// invoice of the user. An empty _MiladiFromDate means no date restriction.
        /// </summary>
        public void DeleteOfSpeedMovaghatByUserId(Int32 User_Id, String _InvoiceType, String _MiladiFromDate)
        {
            // Ids are gathered first, because the deletes reuse theCommand and its connection, and
            // neither can run while the reader is still open.
            IList<Int32> list = new List<Int32>();
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = "select SpeedInvoiceId from SpeedInvoice ";
                    theCommand.CommandText += " where( UserId=@UserId ) AND ( StatusId = 2 ) AND ";
                    // 'C' rows are matched whatever type is passed, so they are always removed
                    // along with the requested type.
                    theCommand.CommandText += " (( InvoiceType=@InvoiceType ) OR ( InvoiceType='C' ))";
                    // The date is compared with "=", so only invoices on exactly that StartDate
                    // are deleted when a date is given.
                    if(_MiladiFromDate !="")
                        theCommand.CommandText += " AND (dbo.SpeedInvoice.StartDate=@StartDate)";

                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@UserId", User_Id);
                    theCommand.Parameters.AddWithValue("@InvoiceType", _InvoiceType);
                    theCommand.Parameters.AddWithValue("@StartDate", _MiladiFromDate ?? "");

                    try
                    {
                        theConnection.Open();
                        SqlDataReader sdr = theCommand.ExecuteReader();


                        while (sdr.Read())
                        {
                            Int32 theSpeedInvoice_Id = Convert.ToInt32(sdr["SpeedInvoiceId"]);
                            list.Add(theSpeedInvoice_Id);

                        }

                        // The reader must be closed before BeginTransaction and ExecuteNonQuery.
                        // Running another command on a connection with an open reader throws
                        // InvalidOperationException unless the connection string enables MARS.
                        sdr.Dispose();
                        // The transaction is attached to theCommand, and Delete reuses this
                        // command for every header and child delete, so all of them run inside it.
                        theCommand.Transaction = theConnection.BeginTransaction();
                        for (int i = 0; i < list.Count; i++)
                        {
                            Delete(list[i], theCommand);

                        }
                        // Commit happens only after every id has been deleted. A failure on any
                        // one of them rolls back all the deletes done so far in this call.
                        theCommand.Transaction.Commit();

                    }
                    catch (Exception ec)
                    {
                        // Transaction is still null when the failure happened while opening the
                        // connection or reading ids, because it is assigned only after the reader
                        // closes, so there is nothing to roll back.
                        if (theCommand.Transaction != null) theCommand.Transaction.Rollback();
                        throw;
                    }//catch

                }
            }

            // Runs after the using blocks have closed the first connection, on a new connection
            // and outside the committed transaction. It is skipped when the first part throws,
            // since the exception is rethrown.
            DeleteTempFromPocketPc(User_Id);
         
        }//DeleteOfSpeedMovaghatByUserId

        /// <summary>
        /// Removes every 'C' invoice of the user, of any StatusId and any date, through Delete with
        /// no transaction. A failure part way through leaves the earlier deletions in place.
        /// </summary>
        private void DeleteTempFromPocketPc(Int32 User_Id)
        {
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = "select SpeedInvoiceId from SpeedInvoice where InvoiceType='C' AND UserId=@UserId";


                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@UserId", User_Id);

                    try
                    {
                        theConnection.Open();
                        IList<Int32> list = new List<Int32>();
                        // The using block closes the reader before the loop, so theCommand and its
                        // connection are free for Delete.
                        using (SqlDataReader sdr = theCommand.ExecuteReader())
                            while (sdr.Read()) list.Add(Convert.ToInt32(sdr["SpeedInvoiceId"]));
                        // Delete overwrites theCommand's CommandText and parameters, which is why
                        // all ids are read before the first delete.
                        for (int i = 0; i < list.Count; i++) Delete(list[i], theCommand);

                    }
                    catch (Exception ec)
                    {
                        throw;
                    }//catch

                }
            }

        }

        /// <summary>
        /// Deletes one invoice header, then passes the same command to the item, adjustment and
        /// Vaseteh data classes for their Delete calls. The caller must supply a command attached
        /// to an open connection, plus a transaction if one is in use. The command's CommandText
        /// and parameters are replaced, so the caller must not rely on them afterwards.
        /// </summary>
        private void Delete(Int32 SpeedInvoice_Id, SqlCommand theCommand)
        {
            SpeedInvoiceItemDA SpeedInvoice_ItemDA = new SpeedInvoiceItemDA();
            SpeedInvoiceAdjustmentDA SpeedInvoice_AdjustmentDA = new SpeedInvoiceAdjustmentDA();
            SpeedInvoiceVasetehDA SpeedInvoice_VasetehDA = new SpeedInvoiceVasetehDA();

            theCommand.CommandType = CommandType.Text;
            theCommand.CommandText = "Delete From SpeedInvoice where SpeedInvoiceId=@SpeedInvoiceId";

            // The caller's command still holds the parameters of its earlier select, such as
            // @UserId. Clearing them before adding @SpeedInvoiceId keeps the delete's parameter
            // list to the one it uses.
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@SpeedInvoiceId",  SpeedInvoice_Id);
            theCommand.ExecuteNonQuery();
            // The child deletes run after the header delete on the same command, so they share its
            // connection and transaction.
            SpeedInvoice_ItemDA.Delete( SpeedInvoice_Id , theCommand);
            SpeedInvoice_AdjustmentDA.Delete(SpeedInvoice_Id , theCommand);
            SpeedInvoice_VasetehDA.Delete(SpeedInvoice_Id, theCommand);
        }
        /// <summary>
        /// Deletes one user's StatusId 2 'C' invoices and their child rows in one transaction. It
        /// then calls DeleteTempFromPocketPc, which also removes the user's 'C' invoices of every
        /// other status, outside that transaction.
        /// </summary>
        public void DeleteOfSpeedMovaghatOfPocketPcByUserId(Int32 User_Id)
        {
            IList<Int32> list = new List<Int32>();
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = "select SpeedInvoiceId from SpeedInvoice " +
                     " where( UserId=@UserId ) AND ( StatusId = 2 ) AND ( InvoiceType='C' )";

                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@UserId", User_Id);
                     

                    try
                    {
                        theConnection.Open();
                        SqlDataReader sdr = theCommand.ExecuteReader();


                        while (sdr.Read())
                        {
                            Int32 theSpeedInvoice_Id = Convert.ToInt32(sdr["SpeedInvoiceId"]);
                            list.Add(theSpeedInvoice_Id);

                        }

                        // The reader is closed before the transaction starts, for the same reason
                        // as in DeleteOfSpeedMovaghatByUserId.
                        sdr.Dispose();
                        theCommand.Transaction = theConnection.BeginTransaction();
                        for (int i = 0; i < list.Count; i++) Delete(list[i], theCommand);
                        theCommand.Transaction.Commit();

                    }
                    catch (Exception ec)
                    {
                        // A null Transaction means the failure came before any delete, so there is
                        // nothing to roll back.
                        if (theCommand.Transaction != null) theCommand.Transaction.Rollback();
                        throw;
                    }//catch

                }
            }

            DeleteTempFromPocketPc(User_Id);
        }//DeleteOfSpeedMovaghatOfPocketPcByUserId

        /// <summary>
        /// Groups one user's sold items from StatusId 1, SaveFlag 1 invoices of the given type into
        /// lines keyed by warehouse, product groups, product, unit, FewInUOM and price, optionally
        /// for one StartDate. SumFew adds Few, and SumPrice adds Few times Price. For example,
        /// items at price 4 with Few 3 and 2 give one line with SumFew 5 and SumPrice 20, while a
        /// third item at price 5 forms its own line.
        /// </summary>
        private IList<ForooshRoozanehDTO> FindForooshRoozanehDTO(Int32 _UserId, String _InvoiceType,String _MiladiFromDate)
        {
            IList<ForooshRoozanehDTO> forooshroozanehs = new List<ForooshRoozanehDTO>();
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {

                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = "SELECT     TOP (100) PERCENT   dbo.Anbar.AnbarName, dbo.ProductMainGroup.ProductMainGroupName, dbo.ProductSubGroup.ProductSubGroupName,";
                    theCommand.CommandText += "  dbo.SpeedInvoiceItem.ProductCode, dbo.Product.ProductId, dbo.Product.ProductName, dbo.UOM.UOMName, dbo.SpeedInvoiceItem.FewInUOM, ";
                   theCommand.CommandText += " UOM_1.UOMName AS BaseUOMName, SUM(dbo.SpeedInvoiceItem.Few) AS SumFew, dbo.SpeedInvoiceItem.Price,  ";
                    theCommand.CommandText += "  SUM(dbo.SpeedInvoiceItem.Few * dbo.SpeedInvoiceItem.Price) AS SumPrice FROM        ";
                   theCommand.CommandText += " dbo.SpeedInvoice INNER JOIN  dbo.SpeedInvoiceItem ON dbo.SpeedInvoice.SpeedInvoiceId = dbo.SpeedInvoiceItem.SpeedInvoiceId INNER JOIN ";
                   // The inner join on Product_Anbar needs a matching AnbarId and ProductId pair.
                   // Items for a product not registered in that warehouse are dropped from the
                   // totals.
                   theCommand.CommandText += "  dbo.Product_Anbar ON dbo.SpeedInvoiceItem.AnbarId = dbo.Product_Anbar.AnbarId AND  ";
                    theCommand.CommandText += "  dbo.SpeedInvoiceItem.ProductId = dbo.Product_Anbar.ProductId INNER JOIN ";
                    theCommand.CommandText += " dbo.Product ON dbo.Product_Anbar.ProductId = dbo.Product.ProductId INNER JOIN ";
                    theCommand.CommandText += " dbo.Anbar ON dbo.Product_Anbar.AnbarId = dbo.Anbar.AnbarId INNER JOIN ";
                    theCommand.CommandText += "  dbo.UOM ON dbo.SpeedInvoiceItem.UOMId = dbo.UOM.UOMId INNER JOIN ";
                   theCommand.CommandText += " dbo.ProductSubGroup ON dbo.Product.ProductSubGroupId = dbo.ProductSubGroup.ProductSubGroupId INNER JOIN ";
                   theCommand.CommandText += "  dbo.ProductMainGroup ON dbo.ProductSubGroup.ProductMainGroupId = dbo.ProductMainGroup.ProductMainGroupId INNER JOIN ";
                    // UOM is joined twice: once for the sold unit and once, as UOM_1, for the base
                    // unit, which is exposed as BaseUOMName.
                    theCommand.CommandText += " dbo.UOM AS UOM_1 ON dbo.SpeedInvoiceItem.BaseUOMId = UOM_1.UOMId  ";
                    theCommand.CommandText += " WHERE     (dbo.SpeedInvoice.UserId = @UserId) AND (dbo.SpeedInvoice.StatusId = 1 ) ";
                    theCommand.CommandText += " AND (InvoiceType=@InvoiceType) AND (dbo.SpeedInvoice.SaveFlag = 1 )";
                    // An empty string skips the date condition and totals all matching dates,
                    // although the @StartDate parameter is still added below.
                    if (_MiladiFromDate != "")
                        theCommand.CommandText += " AND (dbo.SpeedInvoice.StartDate=@StartDate)";
                     // Price and FewInUOM are part of the grouping, so one product sold at two
                     // prices or in two units produces two lines.
                     theCommand.CommandText +=   " GROUP BY dbo.Anbar.AnbarName, dbo.ProductMainGroup.ProductMainGroupName, dbo.ProductSubGroup.ProductSubGroupName,  ";
                    theCommand.CommandText += "  dbo.Product.ProductId, dbo.Product.ProductName, dbo.SpeedInvoiceItem.ProductCode, ";
                    theCommand.CommandText += " dbo.UOM.UOMName, dbo.SpeedInvoiceItem.FewInUOM, UOM_1.UOMName,  ";
                    theCommand.CommandText += "  dbo.SpeedInvoiceItem.Price ";
                   theCommand.CommandText += "  ORDER BY  ";
                    theCommand.CommandText += "dbo.Anbar.AnbarName, dbo.ProductMainGroup.ProductMainGroupName, dbo.ProductSubGroup.ProductSubGroupName,  ";
                      theCommand.CommandText += " dbo.Product.ProductId, dbo.Product.ProductName, dbo.SpeedInvoiceItem.ProductCode, ";
                       // The ORDER BY can use the alias BaseUOMName because SQL Server resolves
                       // SELECT aliases in ORDER BY.
                       theCommand.CommandText += "dbo.UOM.UOMName, dbo.SpeedInvoiceItem.FewInUOM, BaseUOMName,  ";
                       theCommand.CommandText += " dbo.SpeedInvoiceItem.Price ";



                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@UserId", _UserId);
                    theCommand.Parameters.AddWithValue("@InvoiceType", _InvoiceType);
                    theCommand.Parameters.AddWithValue("@StartDate", _MiladiFromDate ?? "");

                    try
                    {
                        theConnection.Open();
                        SqlDataReader sdr = theCommand.ExecuteReader();


                        while (sdr.Read())
                        {
                            ForooshRoozanehDTO forooshroozanehDTO = new ForooshRoozanehDTO();
                            // ToString on a NULL column yields an empty string, but
                            // Convert.ToInt32 and Convert.ToDecimal throw InvalidCastException on
                            // DBNull. The numeric columns must therefore be non-null for the read
                            // to succeed.
                            forooshroozanehDTO.AnbarName = sdr["AnbarName"].ToString();
                            forooshroozanehDTO.ProductMainGroupName = sdr["ProductMainGroupName"].ToString();
                            forooshroozanehDTO.ProductSubGroupName = sdr["ProductSubGroupName"].ToString();
                            forooshroozanehDTO.ProductCode = sdr["ProductCode"].ToString();
                            forooshroozanehDTO.ProductId = Convert.ToInt32(sdr["ProductId"]);
                            forooshroozanehDTO.ProductName = sdr["ProductName"].ToString();
                            forooshroozanehDTO.UOMName = sdr["UOMName"].ToString();
                            forooshroozanehDTO.FewInUOM = Convert.ToDecimal(sdr["FewInUOM"]);
                            forooshroozanehDTO.BaseUOMName = sdr["BaseUOMName"].ToString();
                            forooshroozanehDTO.Price = Convert.ToDecimal(sdr["Price"]);
                            forooshroozanehDTO.SumFew = Convert.ToDecimal(sdr["SumFew"]);
                            forooshroozanehDTO.SumPrice = Convert.ToDecimal(sdr["SumPrice"]);
                            forooshroozanehs.Add(forooshroozanehDTO);

                        }

                        sdr.Dispose();

                    }
                    catch (Exception ec)
                    {
                        throw;
                    }//catch

                }
            }
            return forooshroozanehs;
        }//FindForooshRoozanehDTO
        /// <summary>
        /// For one user, invoice type and sales day, builds and inserts a production invoice of
        /// type 'T' for each grouped sales line whose product has a 'T' formula. The produced
        /// quantity equals the quantity sold. Raw-material quantities scale with it, and the unit
        /// price is material cost per unit plus the formula's HazinehSarfasl amounts.
        /// </summary>
        public void AutoRestTolid(Int32 UserId , String MyInvoiceType ,String _MiladiFromDate)
        {
            TolidFormulaDA TheTolidFormulaDA = new TolidFormulaDA();
            ProductDA TheProductDA = new ProductDA();
            AnbarDA TheAnbarDA = new AnbarDA();
            UOMDA TheUOMDA = new UOMDA();
            Invoice_TolidDA TheInvoice_TolidDA = new Invoice_TolidDA();
            SoftwareSettingDA TheSoftwareSettingDA = new SoftwareSettingDA();
            InvoiceDA TheInvoiceDA = new InvoiceDA();
            CommonDA TheCommonDA = new CommonDA();

            
            // Convert.ToDateTime parses with the current culture, so an empty or unreadable string
            // throws FormatException before anything is written. The Gregorian date becomes each
            // invoice's date, and its Shamsi form is the date used for last-purchase-price
            // lookups.
            DateTime MyMiladiFromDate = Convert.ToDateTime(_MiladiFromDate);
            String MyShamsiFromDate = TheCommonDA.MiladiToShamsi(MyMiladiFromDate);
            // All 'T' formulas are loaded once into the DataSet table "TolidFormula", and each
            // sales line is matched against it by a linear scan.
            DataSet ds = TheTolidFormulaDA.FindAllFormulaId('T');
            // The original string is passed on, so the sales lines are limited to that exact
            // StartDate when it is non-empty.
            IList<ForooshRoozanehDTO> forooshroozanehs = FindForooshRoozanehDTO(UserId , MyInvoiceType , _MiladiFromDate);
            for (int i = 0; i < forooshroozanehs.Count; i++)
            {
                bool TolidFormula = false;
                // The scan stops at the first row with the same ProductId. A line whose product
                // has no row creates no invoice.
                for (int j = 0; j < ds.Tables["TolidFormula"].Rows.Count; j++)
                {
                    if (forooshroozanehs[i].ProductId == Convert.ToInt32(ds.Tables["TolidFormula"].Rows[j]["ProductId"])) //Exist TolidFormulaId
                    {
                        TolidFormula = true;
                        break;
                    }
                    
                }//for

                // For a matching product, the full formula with its items and HazinehSarfasl
                // entries is loaded by product id and type 'T', and a new invoice object is filled
                // from it. Two sales lines for the same product, for example at two prices,
                // produce two separate invoices.
                if (TolidFormula)
                    {
                        //Set Invoice_Tolid

                        TolidFormulaDATA TheTolidFormulaDATA = TheTolidFormulaDA.GetByProductId(forooshroozanehs[i].ProductId, 'T');
                        Decimal MyCost;
                        MyCost = 0;
                        Invoice_TolidDATA TheInvoice_TolidDATA = new Invoice_TolidDATA();
                        TheInvoice_TolidDATA.AnbarId = TheTolidFormulaDATA.AnbarId;
                        TheInvoice_TolidDATA.ProductId = TheTolidFormulaDATA.ProductId;
                        TheInvoice_TolidDATA.ProductCode = TheTolidFormulaDATA.ProductCode;
                        // The time is taken at build time, while the date is the sales day passed
                        // in.
                        TheInvoice_TolidDATA.InvoiceTime = TheCommonDA.CurrentTimeLong();
                        TheInvoice_TolidDATA.InvoiceDate = MyMiladiFromDate;
                        TheInvoice_TolidDATA.InvoiceType = 'T';
                        TheInvoice_TolidDATA.Comment = "";
                        // The produced quantity is the line's SumFew, so production matches what
                        // was sold that day.
                        TheInvoice_TolidDATA.Few = forooshroozanehs[i].SumFew;
                        TheInvoice_TolidDATA.UOMId = TheTolidFormulaDATA.UOMId;
                        TheInvoice_TolidDATA.UserId = UserId;
                        TheInvoice_TolidDATA.ProductName = TheTolidFormulaDATA.ProductName;
                        TheInvoice_TolidDATA.Model = TheTolidFormulaDATA.Model;

                        // The setting is read once per sales line. A value of 0 selects the
                        // formula's stored AvePurchasePrice, and any other value selects the last
                        // purchase price as of the sales day.
                        Int32 PhiMavadAvvaliyehInTolid = TheSoftwareSettingDA.GetIdByName("PhiMavadAvvaliyehInTolid");

                            // The item list is cleared so that it holds only the items built from
                            // this formula.
                            TheInvoice_TolidDATA.TheInvoice_TolidItem.Clear();
                            for (int j = 0; j < TheTolidFormulaDATA.TheTolidFormulaItem.Count; j++)
                            {
                                Invoice_TolidItemDATA TheInvoice_TolidItemDATA = new Invoice_TolidItemDATA();
                                TheInvoice_TolidItemDATA.AnbarId = TheTolidFormulaDATA.TheTolidFormulaItem[j].AnbarId;
                                TheInvoice_TolidItemDATA.ProductId = TheTolidFormulaDATA.TheTolidFormulaItem[j].ProductId;
                                TheInvoice_TolidItemDATA.ProductCode = TheTolidFormulaDATA.TheTolidFormulaItem[j].ProductCode;
                                TheInvoice_TolidItemDATA.BaseUOMId = TheTolidFormulaDATA.TheTolidFormulaItem[j].BaseUOMId;
                                TheInvoice_TolidItemDATA.UOMId = TheTolidFormulaDATA.TheTolidFormulaItem[j].UOMId;
                                TheInvoice_TolidItemDATA.FewInUOM = TheTolidFormulaDATA.TheTolidFormulaItem[j].FewInUOM;
                                // Formula quantities are per one unit of product and are scaled by
                                // the quantity sold. For example, 0.5 per unit with a SumFew of 10
                                // gives 5.
                                TheInvoice_TolidItemDATA.Few = forooshroozanehs[i].SumFew * TheTolidFormulaDATA.TheTolidFormulaItem[j].Few;

                                TheInvoice_TolidItemDATA.Model = TheTolidFormulaDATA.TheTolidFormulaItem[j].Model;

                                // Either way, the price per unit of the formula's UOM is
                                // multiplied by FewInUOM before being stored.
                                if (PhiMavadAvvaliyehInTolid == 0)
                                    TheInvoice_TolidItemDATA.AvePurchasePrice = TheTolidFormulaDATA.TheTolidFormulaItem[j].AvePurchasePrice * TheInvoice_TolidItemDATA.FewInUOM;
                                else
                                {
                                    // The lookup uses the Shamsi form of the sales day, so each
                                    // item gets the last purchase price as of that day.
                                    Decimal lastPurchasePrice = TheInvoiceDA.RetLastPurchasePriceForInvoice(TheInvoice_TolidItemDATA.ProductId, MyShamsiFromDate);
                                    TheInvoice_TolidItemDATA.AvePurchasePrice = lastPurchasePrice * TheInvoice_TolidItemDATA.FewInUOM;
                                }
                                    

                                TheInvoice_TolidItemDATA.Description = TheTolidFormulaDATA.TheTolidFormulaItem[j].Description;
                                TheInvoice_TolidDATA.TheInvoice_TolidItem.Add(TheInvoice_TolidItemDATA);
                                // MyCost accumulates the total raw-material cost for the whole
                                // produced quantity, as item Few times its stored price.
                                MyCost += (TheInvoice_TolidItemDATA.Few * TheInvoice_TolidItemDATA.AvePurchasePrice);
                            }



                            Decimal MyHazinehSarfasl;
                            MyHazinehSarfasl = 0;
                            // The HazinehSarfasl values are summed as a per-unit amount, which is
                            // added after the material cost has been divided by the quantity.
                            for (int j = 0; j < TheTolidFormulaDATA.TheTolidFormula_HazinehSarfasl.Count; j++)
                            {

                                MyHazinehSarfasl += TheTolidFormulaDATA.TheTolidFormula_HazinehSarfasl[j].HazinehValue;
                            }


                            // Example: items with Few 20 and 10 and prices 5 and 3 give a MyCost
                            // of 130. Dividing by a SumFew of 10 gives 13, and adding
                            // HazinehSarfasl of 2 gives a price of 15. A SumFew of 0 throws
                            // DivideByZeroException, because this is decimal division.
                            Decimal MyPrice = (MyCost / forooshroozanehs[i].SumFew) + MyHazinehSarfasl;

                            TheInvoice_TolidDATA.Price = MyPrice;


                   



                    // The number is fetched from MaxInvoiceTolidNumber('T') right before each
                    // insert, so every qualifying line gets its own number in sequence.
                    TheInvoice_TolidDATA.InvoiceNumber = TheInvoice_TolidDA.MaxInvoiceTolidNumber('T');
                    // Each insert stands alone, with no transaction around the loop. An exception
                    // on a later line leaves the invoices already inserted in place.
                    TheInvoice_TolidDA.Insert(TheInvoice_TolidDATA);


                }//if


            }//for


            ds = null;
        }//AutoRestTolid




      //  End of Class
    }
}
