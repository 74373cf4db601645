/*
 * Reads and writes accounting documents (Sanad) and their detail lines in SQL Server through
 * ADO.NET, using one connection string read from application configuration. The two customer
 * ledger methods select a customer's detail lines within a Shamsi date range, which CommonDA
 * converts to Gregorian for the query. They put an opening-balance row first, built from
 * CustomerDA totals before the start date, and then walk the list to give every row a running
 * Mandeh, its absolute value and a sign label. GetCustomerMoienWithProduct also expands each row
 * by its TypeLine into invoice item rows and detail rows, using the private GetById together with
 * SanadIndexDA, InvoiceDA and SarfaslDA. The numbering helpers work out SanadNumber1 and
 * SanadNumber2 for a new document. Insert writes a header and then its details on a command the
 * caller supplies, while every other method opens and disposes its own connection.
 */
using BridaRel.DATA;
using BridaRel.DTO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace BridaRel.DA
{
    /// <summary>
    /// Apart from the connection string this class keeps no state between calls, so one instance
    /// can serve several calls in any order. Each query method opens a short-lived SqlConnection
    /// inside a using block, and Insert runs on whatever connection and transaction the caller's
    /// command already carries.
    /// </summary>
    public class SanadDA
    {
        /// <summary>
        /// Set only by the constructor and read by every method that opens its own connection;
        /// Insert never uses it.
        /// </summary>
        private string _ConSTR = "";

        public SanadDA()
        {
            // ConnectionStrings returns null for an unknown name, so if the "MyConstring" entry is
            // missing from configuration, construction fails with a NullReferenceException before
            // any query can run.
            _ConSTR = System.Configuration.ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }
        /// <summary>
        /// Selects every End_Save=1 document ordered by SanadDate descending and reads only the
        /// first row, so it returns the latest such date, e.g. rows dated the 3rd, 9th and 5th give
        /// the 9th. If there are no rows, or any step fails, it returns the current time.
        /// </summary>
        public DateTime DateOfFirstDaemiSanad()
        {
            // This default is what the caller gets when nothing can be read, because both catch
            // blocks below leave it untouched.
            DateTime SanadDate = System.DateTime.Now;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    // The query returns all matching rows, but only the first one is ever read;
                    // the ordering alone decides which date wins.
                    theCommand.CommandText = "SELECT     SanadDate  FROM         Sanad   Where (End_Save=1)  Order  By SanadDate DESC ";
                    theCommand.Parameters.Clear();
                    // Failures to open the connection or run the query are caught here and
                    // discarded, so the method never throws for database errors and falls back to
                    // DateTime.Now.
                    try
                    {
                        theConnection.Open();
                        using (SqlDataReader myReader = theCommand.ExecuteReader())
                        {
                            // The bool from Read is not checked; when there is no row, the column
                            // access below throws InvalidOperationException, which the inner catch
                            // absorbs.
                            myReader.Read();
                            try
                            {
                                // A DBNull SanadDate makes Convert.ToDateTime throw
                                // InvalidCastException; that is caught as well and the default
                                // date remains.
                                SanadDate = Convert.ToDateTime(myReader["SanadDate"]);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

            return SanadDate;
        }
        /// <summary>
        /// Builds a customer's ledger for a Shamsi date range: one opening row followed by each
        /// matching detail line in date and number order, each carrying a running balance. When
        /// ManghoolIsZero is true, the opening row is zero and the balance starts from nothing at
        /// the start date; otherwise it starts from the customer's totals before the start date.
        /// </summary>
        public List<MoienDTO> GetCustomerMoien(int CustomerId, string _ShamsiFromDate, string _ShamsiToDate, bool ManghoolIsZero)
        {
            // CommonDA handles both date conversions, and CustomerDA supplies the prior-period
            // totals used for the opening row.
            CommonDA theCommonDA = new CommonDA();
            CustomerDA theCustomerDA = new CustomerDA();

            // The strings must be Shamsi dates that CommonDA can convert; any conversion failure
            // surfaces here before a connection is opened.
            DateTime FromDate = theCommonDA.ShamsiToMiladi(_ShamsiFromDate);
            DateTime ToDate = theCommonDA.ShamsiToMiladi(_ShamsiToDate);
            // The list is filled in query order, and the opening row is inserted at index 0 only
            // after the query finishes, so the running-balance loop can rely on that order.
            List<MoienDTO> SanadDTO_List = new List<MoienDTO>();
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    // SanadNumber is built in SQL as "n" when sanadnumber2 is 0 and "n/m"
                    // otherwise, e.g. 125 and 0 give "125" and 125 and 3 give "125/3". The Mandeh,
                    // AbsMandeh and Tashkhis columns are constant placeholders that are never
                    // read, because the values are computed afterwards in C#. The join keeps only
                    // detail lines whose Col_Code, Moien_Code and Tafzili_Code all match the
                    // customer's row in ViewCustomer.
                    theCommand.CommandText = "SELECT     TOP (100) PERCENT dbo.Sanad.SanadId ," +
                        "CAST((CASE WHEN sanadnumber2 = 0 THEN CAST(sanadnumber1 AS varchar(10))" +
                          "    ELSE CAST(sanadnumber1 AS varchar(10)) + '/' + CAST(sanadnumber2 AS varchar(5)) END) AS varchar(15)) AS SanadNumber," +
                        " dbo.Sanad.SanadDate " +
                        "    , dbo.Sanad.Comment, sd.CommentLine, sd.Bed, sd.Bes,0 AS Mandeh,0 AS AbsMandeh , '---' AS Tashkhis" +
                        "   FROM " +
                        "         dbo.ViewCustomer AS vc INNER JOIN" +
                        "       dbo.SanadDetail AS sd ON sd.Col_Code = vc.Col_Code AND sd.Moien_Code = vc.Moien_Code AND sd.Tafzili_Code = vc.Tafzili_Code INNER JOIN" +
                        "       dbo.Sanad ON sd.SanadId = dbo.Sanad.SanadId ";
                    // Only StatusId = 1 documents are included, and both date bounds are
                    // inclusive.
                    theCommand.CommandText += "  WHERE     (dbo.Sanad.StatusId = 1) AND (vc.CustomerId = @CustomerId) " +
                                              " AND (dbo.Sanad.SanadDate>=@FromDate) AND (dbo.Sanad.SanadDate<=@ToDate)";
                    // This ordering fixes the sequence in which the running balance is
                    // accumulated; changing it changes every Mandeh after the first row, though
                    // not the final one.
                    theCommand.CommandText += "  ORDER BY dbo.Sanad.SanadDate, dbo.Sanad.SanadNumber1, dbo.Sanad.SanadNumber2, sd.SanadDetailId ";
                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("CustomerId", CustomerId);
                    // The bounds are passed with the time part stripped, so both compare as
                    // midnight values against SanadDate.
                    theCommand.Parameters.AddWithValue("@FromDate", FromDate.Date);
                    theCommand.Parameters.AddWithValue("@ToDate", ToDate.Date);
                    try
                    {
                        theConnection.Open();
                        using (SqlDataReader myReader = theCommand.ExecuteReader())
                        {
                            // Column ordinals are resolved once before the loop rather than looked
                            // up by name on every row; a renamed column fails here with
                            // IndexOutOfRangeException.
                            int ordSanadId = myReader.GetOrdinal("SanadId");
                            int ordSanadNumber = myReader.GetOrdinal("SanadNumber");
                            int ordSanadDate = myReader.GetOrdinal("SanadDate");
                            int ordComment = myReader.GetOrdinal("Comment");
                            int ordCommentLine = myReader.GetOrdinal("CommentLine");
                            int ordBed = myReader.GetOrdinal("Bed");
                            int ordBes = myReader.GetOrdinal("Bes");

                            while (myReader.Read())
                            {
                                // Each row becomes a new DTO; any column that is NULL leaves the
                                // matching property at whatever value MoienDTO gives it on
                                // construction.
                                MoienDTO Item = new MoienDTO();
                                if (!myReader.IsDBNull(ordSanadId)) Item.SanadId = Convert.ToInt32(myReader[ordSanadId]);
                                if (!myReader.IsDBNull(ordSanadNumber)) Item.SanadNumber = Convert.ToString(myReader[ordSanadNumber]);
                                if (!myReader.IsDBNull(ordSanadDate))
                                {
                                    DateTime _SanadDate = Convert.ToDateTime(myReader[ordSanadDate]);
                                    // The stored Gregorian date goes back to the Shamsi string
                                    // form for display, so SanadDate on the DTO is text, not a
                                    // DateTime.
                                    Item.SanadDate = theCommonDA.MiladiToShamsi(_SanadDate);
                                }
                                if (!myReader.IsDBNull(ordComment)) Item.Comment = Convert.ToString(myReader[ordComment]);
                                if (!myReader.IsDBNull(ordCommentLine)) Item.CommentLine = Convert.ToString(myReader[ordCommentLine]);


                                // Bed and Bes are read as decimals; the running-balance loop below
                                // uses these values directly.
                                if (!myReader.IsDBNull(ordBed)) Item.Bed = Convert.ToDecimal(myReader[ordBed]);
                                if (!myReader.IsDBNull(ordBes)) Item.Bes = Convert.ToDecimal(myReader[ordBes]);
                                SanadDTO_List.Add(Item);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The bare throw passes the original exception and stack trace to the
                        // caller; the using blocks still dispose the reader, command and
                        // connection.
                        throw;
                    }
                }
            }
            // Both totals stay 0 when ManghoolIsZero is true, which makes the opening row all zero
            // and its label "---".
            decimal _SumBed = 0;
            decimal _SumBes = 0;
            if (!ManghoolIsZero)
            {
                // Asks CustomerDA for the customer's totals with an extra condition limiting them
                // to documents dated strictly before FromDate, written as yyyy-MM-dd; the second
                // argument names which total is wanted, and how it is summed is decided in
                // CustomerDA.
                _SumBed = theCustomerDA.Customer_BedBesMandeh(CustomerId, "SumBed", " AND  (SanadDate < '" + FromDate.ToString("yyyy-MM-dd") + "')");
                _SumBes = theCustomerDA.Customer_BedBesMandeh(CustomerId, "SumBes", "  AND   (SanadDate < '" + FromDate.ToString("yyyy-MM-dd") + "')");

            }
            // The opening row has no document id, number, date or comment; only CommentLine
            // carries a fixed label, and its Bed and Bes are the prior totals.
            MoienDTO MandehDTO = new MoienDTO();
            MandehDTO.SanadId = 0;
            MandehDTO.SanadNumber = "";
            MandehDTO.SanadDate = "";
            MandehDTO.Comment = "";
            MandehDTO.CommentLine = "منقول از قبل";
            MandehDTO.Bed = _SumBed;
            MandehDTO.Bes = _SumBes;
            // Both branches leave the opening row at index 0, because adding to an empty list also
            // places it first; the ledger is therefore never empty.
            if (SanadDTO_List.Count > 0)
                SanadDTO_List.Insert(0, MandehDTO);
            else
                SanadDTO_List.Add(MandehDTO);

            // Opening balance is SumBed minus SumBes; e.g. SumBed 500 and SumBes 800 give Mandeh
            // -300 and AbsMandeh 300, with the negative-sign label.
            MandehDTO.AbsMandeh = Math.Abs(_SumBed - _SumBes);
            MandehDTO.Mandeh = _SumBed - _SumBes;
            // The label depends only on the sign: positive Mandeh gets one fixed label, negative
            // gets the other, and exactly zero gets "---".
            if (MandehDTO.Mandeh > 0)
                MandehDTO.Tashkhis = "بد";
            else if (MandehDTO.Mandeh < 0)
                MandehDTO.Tashkhis = "بس";
            else
                MandehDTO.Tashkhis = "---";


            // Element 0 is the opening row, so its Mandeh becomes the seed that the loop below
            // carries forward.
            SanadDTO_List[0].Mandeh = MandehDTO.Mandeh;
            SanadDTO_List[0].AbsMandeh = MandehDTO.AbsMandeh;
            SanadDTO_List[0].Tashkhis = MandehDTO.Tashkhis;
            
        
             // Starting at index 1, each row's Mandeh is the previous row's Mandeh plus its own
             // Bed minus its own Bes. E.g. opening -300, then a row with Bed 1000 gives 700, and a
             // following row with Bes 700 gives 0 and "---".
             for (int i = 1; i < SanadDTO_List.Count; i++)
            {

                // Reading the previous element's Mandeh, which was just written, makes the result
                // depend on list order; the loop must run forward.
                decimal PrevMandeh = SanadDTO_List[i-1].Mandeh;
                decimal NewMandeh = PrevMandeh + SanadDTO_List[i].Bed - SanadDTO_List[i].Bes;

                SanadDTO_List[i].Mandeh = NewMandeh;
                SanadDTO_List[i].AbsMandeh = Math.Abs(NewMandeh);

                if (SanadDTO_List[i].Mandeh > 0)
                    SanadDTO_List[i].Tashkhis = "بد";
                else if (SanadDTO_List[i].Mandeh < 0)
                    SanadDTO_List[i].Tashkhis = "بس";
                else
                    SanadDTO_List[i].Tashkhis = "---";
            }
            // The returned list always has at least the opening row, even when no detail line
            // matched the range.
            return SanadDTO_List;
        }
        /// <summary>
        /// Same query and opening-row logic as GetCustomerMoien, but each raw detail line is first
        /// turned into zero or more MoienWithProductDTO rows according to its TypeLine, using
        /// invoice items and the document's other detail lines. The running balance is then
        /// computed over the expanded rows, so each product or counter line moves the balance on
        /// its own.
        /// </summary>
        public List<MoienWithProductDTO> GetCustomerMoienWithProduct(int CustomerId, string _ShamsiFromDate, string _ShamsiToDate, bool ManghoolIsZero)
        {
            CommonDA theCommonDA = new CommonDA();
            CustomerDA theCustomerDA = new CustomerDA();

            DateTime FromDate = theCommonDA.ShamsiToMiladi(_ShamsiFromDate);
            DateTime ToDate = theCommonDA.ShamsiToMiladi(_ShamsiToDate);
            List<MoienWithProductDTO> SanadDTO_List = new List<MoienWithProductDTO>();
            // Raw query rows go into this temporary list; the returned list is built separately
            // from it, and its row count can differ in either direction.
            List<MoienDTO> SanadDTO_List_Temp = new List<MoienDTO>();
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    // Identical to the query in GetCustomerMoien apart from the extra sd.TypeLine
                    // column that drives the expansion below.
                    theCommand.CommandText = "SELECT     TOP (100) PERCENT dbo.Sanad.SanadId ," +
                        "CAST((CASE WHEN sanadnumber2 = 0 THEN CAST(sanadnumber1 AS varchar(10))" +
                          "    ELSE CAST(sanadnumber1 AS varchar(10)) + '/' + CAST(sanadnumber2 AS varchar(5)) END) AS varchar(15)) AS SanadNumber," +
                        " dbo.Sanad.SanadDate " +
                        "    , dbo.Sanad.Comment, sd.CommentLine, sd.Bed, sd.Bes, sd.TypeLine,0 AS Mandeh,0 AS AbsMandeh , '---' AS Tashkhis" +
                        "   FROM " +
                        "         dbo.ViewCustomer AS vc INNER JOIN" +
                        "       dbo.SanadDetail AS sd ON sd.Col_Code = vc.Col_Code AND sd.Moien_Code = vc.Moien_Code AND sd.Tafzili_Code = vc.Tafzili_Code INNER JOIN" +
                        "       dbo.Sanad ON sd.SanadId = dbo.Sanad.SanadId ";
                    theCommand.CommandText += "  WHERE     (dbo.Sanad.StatusId = 1) AND (vc.CustomerId = @CustomerId) " +
                       " AND (dbo.Sanad.SanadDate>=@FromDate) AND (dbo.Sanad.SanadDate<=@ToDate)";
                    theCommand.CommandText += "  ORDER BY dbo.Sanad.SanadDate, dbo.Sanad.SanadNumber1, dbo.Sanad.SanadNumber2, sd.SanadDetailId ";
                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("CustomerId", CustomerId);
                    theCommand.Parameters.AddWithValue("@FromDate", FromDate.Date);
                    theCommand.Parameters.AddWithValue("@ToDate", ToDate.Date);
                    try
                    {
                        theConnection.Open();
                        using (SqlDataReader myReader = theCommand.ExecuteReader())
                        {
                            int ordSanadId = myReader.GetOrdinal("SanadId");
                            int ordSanadNumber = myReader.GetOrdinal("SanadNumber");
                            int ordSanadDate = myReader.GetOrdinal("SanadDate");
                            int ordComment = myReader.GetOrdinal("Comment");
                            int ordCommentLine = myReader.GetOrdinal("CommentLine");
                            int ordBed = myReader.GetOrdinal("Bed");
                            int ordBes = myReader.GetOrdinal("Bes");
                            // TypeLine is the only extra column read here; the loop below compares
                            // its trimmed value.
                            int ordTypeLine = myReader.GetOrdinal("TypeLine");


                            while (myReader.Read())
                            {
                                MoienDTO Item = new MoienDTO();
                                if (!myReader.IsDBNull(ordSanadId)) Item.SanadId = Convert.ToInt32(myReader[ordSanadId]);
                                if (!myReader.IsDBNull(ordSanadNumber)) Item.SanadNumber = Convert.ToString(myReader[ordSanadNumber]);
                                if (!myReader.IsDBNull(ordSanadDate))
                                {
                                    DateTime _SanadDate = Convert.ToDateTime(myReader[ordSanadDate]);
                                    Item.SanadDate = theCommonDA.MiladiToShamsi(_SanadDate);
                                }
                                if (!myReader.IsDBNull(ordComment)) Item.Comment = Convert.ToString(myReader[ordComment]);
                                if (!myReader.IsDBNull(ordCommentLine)) Item.CommentLine = Convert.ToString(myReader[ordCommentLine]);


                                if (!myReader.IsDBNull(ordBed)) Item.Bed = Convert.ToDecimal(myReader[ordBed]);
                                if (!myReader.IsDBNull(ordBes)) Item.Bes = Convert.ToDecimal(myReader[ordBes]);
                                if (!myReader.IsDBNull(ordTypeLine)) Item.TypeLine = Convert.ToString(myReader[ordTypeLine]);

                                // Rows are only collected here; lookups into other tables happen
                                // after the connection is closed, and each of those calls opens
                                // its own connection.
                                SanadDTO_List_Temp.Add(Item);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                }
            }
            // Prior totals are computed the same way as in GetCustomerMoien and are used only for
            // the opening row added after the expansion.
            decimal _SumBed = 0;
            decimal _SumBes = 0;
            if (!ManghoolIsZero)
            {
                _SumBed = theCustomerDA.Customer_BedBesMandeh(CustomerId, "SumBed", " AND  (SanadDate < '" + FromDate.ToString("yyyy-MM-dd") + "')");
                _SumBes = theCustomerDA.Customer_BedBesMandeh(CustomerId, "SumBes", "  AND   (SanadDate < '" + FromDate.ToString("yyyy-MM-dd") + "')");

            }


            // These variables are shared by all iterations and are overwritten by each row that
            // reaches a lookup, so a value can remain from an earlier row. In the blank, E and N
            // branches the invoice is only fetched and read when the invoice id is positive.
            int _SanadId = 0;
            SanadDATA theSanadDATA = new SanadDATA();
            InvoiceDATA theInvoiceDATA = new InvoiceDATA();
            SanadIndexDA theSanadIndexDA = new SanadIndexDA();
            InvoiceDA theInvoiceDA = new InvoiceDA();
            // Each raw row is dispatched on its trimmed TypeLine: blank, "E", "N", "F" or "S". A
            // row with any other value produces no output row, and the first four branches end
            // with continue so that only one branch handles each row.
            for (int i = 0; i < SanadDTO_List_Temp.Count; i++)
            {
              
                // A blank TypeLine produces exactly one output row that copies the raw amounts,
                // with Few 0 and output TypeLine "F".
                if (SanadDTO_List_Temp[i].TypeLine.Trim() == "")
                {
                    _SanadId = SanadDTO_List_Temp[i].SanadId;
                    theSanadDATA = GetById(_SanadId);
                    // The document-to-invoice link comes from SanadIndexDA; a positive id means
                    // the document has an invoice, and that changes the displayed number and
                    // title.
                    int _InvoiceId = theSanadIndexDA.FindInvoiceIdFromSanadId(_SanadId);
                    if (_InvoiceId > 0)
                        theInvoiceDATA = theInvoiceDA.GetByIdMoienWithProduct(_InvoiceId);


                    MoienWithProductDTO theItem = new MoienWithProductDTO();
                    theItem.SanadId = _SanadId;
                    // A linked document shows the invoice's number instead of the "n/m" document
                    // number built by the query.
                    if (_InvoiceId > 0)
                        theItem.SanadNumber = theInvoiceDATA.InvoiceNumber;
                    else
                        theItem.SanadNumber = SanadDTO_List_Temp[i].SanadNumber;

                    theItem.SanadDate = SanadDTO_List_Temp[i].SanadDate;

                    theItem.Comment = SanadDTO_List_Temp[i].Comment;
                    theItem.CommentLine = SanadDTO_List_Temp[i].CommentLine;
                    
                    theItem.Few = 0;
                    // Price takes Bed when it is positive and Bes otherwise; e.g. Bed 0 and Bes
                    // 250 give Price 250, and a row with both 0 gets Price 0.
                    if (SanadDTO_List_Temp[i].Bed > 0)
                        theItem.Price = SanadDTO_List_Temp[i].Bed;
                    else
                        theItem.Price = SanadDTO_List_Temp[i].Bes;

                    theItem.Bed = SanadDTO_List_Temp[i].Bed;
                    theItem.Bes = SanadDTO_List_Temp[i].Bes;
                    theItem.Mandeh = 0;
                    theItem.TypeLine = "F";
                    if (_InvoiceId > 0)
                    {
                        // The title follows the invoice's InvoiceType character; a character not
                        // listed here leaves TextInvoiceTitle unset for this row.
                        switch (theInvoiceDATA.InvoiceType)
                        {
                            case 'F':
                                theItem.TextInvoiceTitle = "فروش";
                                break;
                            case 'K':
                                theItem.TextInvoiceTitle = "خرید";
                                break;
                            case 'Y':
                                theItem.TextInvoiceTitle = "برگشت از فروش";
                                break;
                            case 'X':
                                theItem.TextInvoiceTitle = "برگشت از خرید";
                                break;
                            case 'R':
                                theItem.TextInvoiceTitle = "رستوران";
                                break;
                        }
                    }
                    else
                    {
                        // Documents without an invoice get a fixed document label as title.
                        theItem.TextInvoiceTitle = "سند";
                    }

                    SanadDTO_List.Add(theItem);
                    continue;

                }

                // An "E" row also yields one output row, built like the blank case except that Few
                // is 1, Price is left unset and output TypeLine is "E".
                if (SanadDTO_List_Temp[i].TypeLine.Trim() == "E")
                {
                    _SanadId = SanadDTO_List_Temp[i].SanadId;
                    theSanadDATA = GetById(_SanadId);
                    int _InvoiceId = theSanadIndexDA.FindInvoiceIdFromSanadId(_SanadId);
                    if (_InvoiceId > 0)
                        theInvoiceDATA = theInvoiceDA.GetByIdMoienWithProduct(_InvoiceId);


                    MoienWithProductDTO theItem = new MoienWithProductDTO();
                    theItem.SanadId = _SanadId;
                    if (_InvoiceId > 0)
                        theItem.SanadNumber = theInvoiceDATA.InvoiceNumber;
                    else
                        theItem.SanadNumber = SanadDTO_List_Temp[i].SanadNumber;

                    theItem.SanadDate = SanadDTO_List_Temp[i].SanadDate;

                    theItem.Comment = SanadDTO_List_Temp[i].Comment;
                    theItem.CommentLine = SanadDTO_List_Temp[i].CommentLine;
                  
                    theItem.Few = 1;

                    theItem.Bed = SanadDTO_List_Temp[i].Bed;
                    theItem.Bes = SanadDTO_List_Temp[i].Bes;
                    theItem.Mandeh = 0;
                    theItem.TypeLine = "E";
                    if (_InvoiceId > 0)
                    {
                        switch (theInvoiceDATA.InvoiceType)
                        {
                            case 'F':
                                theItem.TextInvoiceTitle = "فروش";
                                break;
                            case 'K':
                                theItem.TextInvoiceTitle = "خرید";
                                break;
                            case 'Y':
                                theItem.TextInvoiceTitle = "برگشت از فروش";
                                break;
                            case 'X':
                                theItem.TextInvoiceTitle = "برگشت از خرید";
                                break;
                            case 'R':
                                theItem.TextInvoiceTitle = "رستوران";
                                break;
                        }
                    }
                    else
                    {
                        theItem.TextInvoiceTitle = "سند";
                    }

                    SanadDTO_List.Add(theItem);
                    continue;
                }
                // An "N" row is handled exactly like an "E" row, including the output TypeLine
                // value.
                if (SanadDTO_List_Temp[i].TypeLine.Trim() == "N")
                {
                    _SanadId = SanadDTO_List_Temp[i].SanadId;
                    theSanadDATA = GetById(_SanadId);
                    int _InvoiceId = theSanadIndexDA.FindInvoiceIdFromSanadId(_SanadId);
                    if (_InvoiceId > 0)
                        theInvoiceDATA = theInvoiceDA.GetByIdMoienWithProduct(_InvoiceId);


                    MoienWithProductDTO theItem = new MoienWithProductDTO();
                    theItem.SanadId = _SanadId;
                    if (_InvoiceId > 0)
                        theItem.SanadNumber = theInvoiceDATA.InvoiceNumber;
                    else
                        theItem.SanadNumber = SanadDTO_List_Temp[i].SanadNumber;

                    theItem.SanadDate = SanadDTO_List_Temp[i].SanadDate;

                    theItem.Comment = SanadDTO_List_Temp[i].Comment;
                    theItem.CommentLine = SanadDTO_List_Temp[i].CommentLine;
                    
                    theItem.Few = 1;

                    theItem.Bed = SanadDTO_List_Temp[i].Bed;
                    theItem.Bes = SanadDTO_List_Temp[i].Bes;
                    theItem.Mandeh = 0;
                    // Because this writes "E", N rows and E rows cannot be told apart by TypeLine
                    // in the returned list.
                    theItem.TypeLine = "E";
                    if (_InvoiceId > 0)
                    {
                        switch (theInvoiceDATA.InvoiceType)
                        {
                            case 'F':
                                theItem.TextInvoiceTitle = "فروش";
                                break;
                            case 'K':
                                theItem.TextInvoiceTitle = "خرید";
                                break;
                            case 'Y':
                                theItem.TextInvoiceTitle = "برگشت از فروش";
                                break;
                            case 'X':
                                theItem.TextInvoiceTitle = "برگشت از خرید";
                                break;
                            case 'R':
                                theItem.TextInvoiceTitle = "رستوران";
                                break;
                        }
                    }
                    else
                    {
                        theItem.TextInvoiceTitle = "سند";
                    }


                    SanadDTO_List.Add(theItem);
                    continue;
                }

                // An "F" row is replaced by one row per invoice item, followed by one row per
                // detail line of the same document whose TypeLine is "E". The raw row's own amount
                // does not appear in the output; only these derived rows carry amounts into the
                // running balance.
                if (SanadDTO_List_Temp[i].TypeLine.Trim() == "F")
                {
                    _SanadId = SanadDTO_List_Temp[i].SanadId;
                    theSanadDATA = GetById(_SanadId);
                    int _InvoiceId = theSanadIndexDA.FindInvoiceIdFromSanadId(_SanadId);
                    // Here the invoice is fetched for whatever id the index lookup returned,
                    // without the positive-id check used in the other branches.
                    theInvoiceDATA = theInvoiceDA.GetByIdMoienWithProduct(_InvoiceId);


                    // Each invoice item becomes a row with CommentLine set to product name and
                    // description joined by a space, Few from SumFew, Price from SumPrice, and its
                    // SubTotalPrice as the amount.
                    for (int j = 0; j < theInvoiceDATA.InvoiceItem.Count; j++)
                    {
                        MoienWithProductDTO theItem = new MoienWithProductDTO();
                        theItem.SanadId = _SanadId;
                        theItem.SanadNumber = theInvoiceDATA.InvoiceNumber;
                        theItem.SanadDate = SanadDTO_List_Temp[i].SanadDate;

                        theItem.Comment = "";
                        theItem.CommentLine = theInvoiceDATA.InvoiceItem[j].ProductName + " " + theInvoiceDATA.InvoiceItem[j].Description;
                        theItem.Few = theInvoiceDATA.InvoiceItem[j].SumFew;
                        theItem.Price = theInvoiceDATA.InvoiceItem[j].SumPrice;
                        // The item amount goes on the same side as the raw row: e.g. a raw row
                        // with Bed 1200 and items with SubTotalPrice 700 and 500 gives two rows,
                        // Bed 700 and Bed 500, each raising the running balance.
                        if (SanadDTO_List_Temp[i].Bed > 0)
                        {
                            theItem.Bed = theInvoiceDATA.InvoiceItem[j].SubTotalPrice;
                            theItem.Bes = 0;
                        }
                        else
                        {
                            theItem.Bed = 0;
                            theItem.Bes = theInvoiceDATA.InvoiceItem[j].SubTotalPrice;
                        }
                        theItem.Mandeh = 0;
                        // Item rows are marked "Z" so they can be told apart from detail-derived
                        // "A" rows and from copied "F" and "E" rows.
                        theItem.TypeLine = "Z";
                        switch (theInvoiceDATA.InvoiceType)
                        {
                            case 'F':
                                theItem.TextInvoiceTitle = "فروش";
                                break;
                            case 'K':
                                theItem.TextInvoiceTitle = "خرید";
                                break;
                            case 'Y':
                                theItem.TextInvoiceTitle = "برگشت از فروش";
                                break;
                            case 'X':
                                theItem.TextInvoiceTitle = "برگشت از خرید";
                                break;
                            case 'R':
                                theItem.TextInvoiceTitle = "رستوران";
                                break;
                        }

                        SanadDTO_List.Add(theItem);
                    }

                    // A second pass over the full detail set loaded by GetById picks out the
                    // document's "E" lines, which can include lines for other accounts than the
                    // customer's.
                    for (int j = 0; j < theSanadDATA.SanadDetails.Count; j++)
                    {
                        SarfaslDA theSarfaslDA = new SarfaslDA();
                        if (theSanadDATA.SanadDetails[j].TypeLine != "E")
                            continue;

                        MoienWithProductDTO theItem = new MoienWithProductDTO();
                        theItem.SanadId = _SanadId;
                        if (_InvoiceId > 0)
                            theItem.SanadNumber = theInvoiceDATA.InvoiceNumber;
                        else
                            theItem.SanadNumber = SanadDTO_List_Temp[i].SanadNumber;

                        theItem.SanadDate = SanadDTO_List_Temp[i].SanadDate;

                        theItem.Comment = SanadDTO_List_Temp[i].Comment;
                        // The account name is looked up by concatenating the three code strings
                        // with no separator, e.g. "101", "02" and "005" become "10102005".
                        string SarfaslName = theSarfaslDA.GetSarfaslNameByCode(theSanadDATA.SanadDetails[j].Col_Code + theSanadDATA.SanadDetails[j].Moien_Code + theSanadDATA.SanadDetails[j].Tafzili_Code);
                        // The label suffix depends only on whether an invoice id was found; the
                        // text is taken as it stands.
                        if (_InvoiceId == 0)
                            theItem.CommentLine = SarfaslName + " بر اساس سند شماره ";
                        else
                            theItem.CommentLine = SarfaslName + " بر اساس فاکتور شماره ";


                        theItem.Few = 1;
                        // Price is whichever side of the detail line is positive, with Bes checked
                        // first.
                        if (theSanadDATA.SanadDetails[j].Bes > 0)
                            theItem.Price = theSanadDATA.SanadDetails[j].Bes;
                        else
                            theItem.Price = theSanadDATA.SanadDetails[j].Bed;

                        // Bed and Bes are swapped, so a detail line credited 300 appears here as
                        // Bed 300 and adds 300 to the running balance.
                        theItem.Bed = theSanadDATA.SanadDetails[j].Bes;
                        theItem.Bes = theSanadDATA.SanadDetails[j].Bed;
                        theItem.Mandeh = 0;
                        // Every row derived from a detail line, in this branch and in the "S"
                        // branch, is marked "A".
                        theItem.TypeLine = "A";
                        if (_InvoiceId > 0)
                        {
                            switch (theInvoiceDATA.InvoiceType)
                            {
                                case 'F':
                                    theItem.TextInvoiceTitle = "فروش";
                                    break;
                                case 'K':
                                    theItem.TextInvoiceTitle = "خرید";
                                    break;
                                case 'Y':
                                    theItem.TextInvoiceTitle = "برگشت از فروش";
                                    break;
                                case 'X':
                                    theItem.TextInvoiceTitle = "برگشت از خرید";
                                    break;
                                case 'R':
                                    theItem.TextInvoiceTitle = "رستوران";
                                    break;
                            }
                        }
                        else
                        {
                            theItem.TextInvoiceTitle = "سند";
                        }

                        SanadDTO_List.Add(theItem);
                    }
                    // Ends the "F" case; the "S" check below is never reached for this row.
                    continue;

                }

                // An "S" row is replaced by one row for each detail line of the document whose
                // TypeLine is "Z". The CommentLine is chosen by Col_Code: "101" uses one of two
                // labels depending on the detail's Bed, "104" and "402" each have a fixed label,
                // and any other code uses the account name.
                if (SanadDTO_List_Temp[i].TypeLine.Trim() == "S")
                {
                    _SanadId = SanadDTO_List_Temp[i].SanadId;
                    int _InvoiceId = theSanadIndexDA.FindInvoiceIdFromSanadId(_SanadId);
                    // The invoice is fetched before the document here, again without first
                    // checking that the id is positive.
                    theInvoiceDATA = theInvoiceDA.GetByIdMoienWithProduct(_InvoiceId);
                    theSanadDATA = GetById(_SanadId);

                    for (int j = 0; j < theSanadDATA.SanadDetails.Count; j++)
                    {
                        // Only "Z" detail lines produce output in this branch; all other lines of
                        // the document are skipped.
                        if (theSanadDATA.SanadDetails[j].TypeLine != "Z")
                            continue;


                        // The comparison is an exact string match, so a code stored with padding
                        // or in another form falls through to the account-name branch.
                        if (theSanadDATA.SanadDetails[j].Col_Code == "101")
                        {
                            MoienWithProductDTO theItem = new MoienWithProductDTO();
                            theItem.SanadId = _SanadId;
                            if (_InvoiceId > 0)
                                theItem.SanadNumber = theInvoiceDATA.InvoiceNumber;
                            else
                                theItem.SanadNumber = SanadDTO_List_Temp[i].SanadNumber;

                            theItem.SanadDate = SanadDTO_List_Temp[i].SanadDate;

                            theItem.Comment = SanadDTO_List_Temp[i].Comment;
                            // The label depends on whether the detail's Bed is positive; a line
                            // with Bed 0 gets the second label, even if Bes is also 0.
                            if (theSanadDATA.SanadDetails[j].Bed > 0)
                            {
                                if (_InvoiceId == 0)
                                    theItem.CommentLine = "دریافت وجه نقد بر اساس سند شماره ";
                                else
                                    theItem.CommentLine = "دریافت وجه نقد بر اساس فاکتور شماره ";
                            }
                            else
                            {
                                if (_InvoiceId == 0)
                                    theItem.CommentLine = "پرداخت وجه نقد بر اساس سند شماره ";
                                else
                                    theItem.CommentLine = "پرداخت وجه نقد بر اساس فاکتور شماره ";
                            }
                            theItem.Few = 1;
                            if (theSanadDATA.SanadDetails[j].Bes > 0)
                                theItem.Price = theSanadDATA.SanadDetails[j].Bes;
                            else
                                theItem.Price = theSanadDATA.SanadDetails[j].Bed;

                            // As in the "F" branch, the detail's Bes becomes the output Bed and
                            // its Bed becomes the output Bes before the running balance is added
                            // up.
                            theItem.Bed = theSanadDATA.SanadDetails[j].Bes;
                            theItem.Bes = theSanadDATA.SanadDetails[j].Bed;
                            theItem.Mandeh = 0;
                            theItem.TypeLine = "A";
                            if (_InvoiceId > 0)
                            {
                                switch (theInvoiceDATA.InvoiceType)
                                {
                                    case 'F':
                                        theItem.TextInvoiceTitle = "فروش";
                                        break;
                                    case 'K':
                                        theItem.TextInvoiceTitle = "خرید";
                                        break;
                                    case 'Y':
                                        theItem.TextInvoiceTitle = "برگشت از فروش";
                                        break;
                                    case 'X':
                                        theItem.TextInvoiceTitle = "برگشت از خرید";
                                        break;
                                    case 'R':
                                        theItem.TextInvoiceTitle = "رستوران";
                                        break;
                                }
                            }
                            else
                                theItem.TextInvoiceTitle = "";

                            SanadDTO_List.Add(theItem);
                        }
                        else if (theSanadDATA.SanadDetails[j].Col_Code == "104")
                        {
                            MoienWithProductDTO theItem = new MoienWithProductDTO();
                            theItem.SanadId = _SanadId;
                            if (_InvoiceId > 0)
                                theItem.SanadNumber = theInvoiceDATA.InvoiceNumber;
                            else
                                theItem.SanadNumber = SanadDTO_List_Temp[i].SanadNumber;

                            theItem.SanadDate = SanadDTO_List_Temp[i].SanadDate;

                            theItem.Comment = SanadDTO_List_Temp[i].Comment;

                            // The "104" label depends only on whether an invoice is linked, not on
                            // the direction of the amount.
                            if (_InvoiceId == 0)
                                theItem.CommentLine = "دریافت چک بر اساس سند شماره ";
                            else
                                theItem.CommentLine = "دریافت چک بر اساس فاکتور شماره ";
                            theItem.Few = 1;
                            if (theSanadDATA.SanadDetails[j].Bes > 0)
                                theItem.Price = theSanadDATA.SanadDetails[j].Bes;
                            else
                                theItem.Price = theSanadDATA.SanadDetails[j].Bed;

                            theItem.Bed = theSanadDATA.SanadDetails[j].Bes;
                            theItem.Bes = theSanadDATA.SanadDetails[j].Bed;
                            theItem.Mandeh = 0;
                            theItem.TypeLine = "A";
                            if (_InvoiceId > 0)
                            {
                                switch (theInvoiceDATA.InvoiceType)
                                {
                                    case 'F':
                                        theItem.TextInvoiceTitle = "فروش";
                                        break;
                                    case 'K':
                                        theItem.TextInvoiceTitle = "خرید";
                                        break;
                                    case 'Y':
                                        theItem.TextInvoiceTitle = "برگشت از فروش";
                                        break;
                                    case 'X':
                                        theItem.TextInvoiceTitle = "برگشت از خرید";
                                        break;
                                    case 'R':
                                        theItem.TextInvoiceTitle = "رستوران";
                                        break;
                                }
                            }
                            else
                                theItem.TextInvoiceTitle = "";


                            SanadDTO_List.Add(theItem);
                        }
                        else if (theSanadDATA.SanadDetails[j].Col_Code == "402")
                        {//چک خرج شده
                            MoienWithProductDTO theItem = new MoienWithProductDTO();
                            theItem.SanadId = _SanadId;
                            if (_InvoiceId > 0)
                                theItem.SanadNumber = theInvoiceDATA.InvoiceNumber;
                            else
                                theItem.SanadNumber = SanadDTO_List_Temp[i].SanadNumber;

                            theItem.SanadDate = SanadDTO_List_Temp[i].SanadDate;

                            theItem.Comment = SanadDTO_List_Temp[i].Comment;
                            // Like "104", this label ignores the amount's direction and varies
                            // only with the invoice link.
                            if (_InvoiceId == 0)
                                theItem.CommentLine = "پرداخت چک بر اساس سند شماره ";
                            else
                                theItem.CommentLine = "پرداخت چک بر اساس فاکتور شماره ";
                            theItem.Few = 1;
                            if (theSanadDATA.SanadDetails[j].Bes > 0)
                                theItem.Price = theSanadDATA.SanadDetails[j].Bes;
                            else
                                theItem.Price = theSanadDATA.SanadDetails[j].Bed;

                            theItem.Bed = theSanadDATA.SanadDetails[j].Bes;
                            theItem.Bes = theSanadDATA.SanadDetails[j].Bed;
                            theItem.Mandeh = 0;
                            theItem.TypeLine = "A";
                            if (_InvoiceId > 0)
                            {
                                switch (theInvoiceDATA.InvoiceType)
                                {
                                    case 'F':
                                        theItem.TextInvoiceTitle = "فروش";
                                        break;
                                    case 'K':
                                        theItem.TextInvoiceTitle = "خرید";
                                        break;
                                    case 'Y':
                                        theItem.TextInvoiceTitle = "برگشت از فروش";
                                        break;
                                    case 'X':
                                        theItem.TextInvoiceTitle = "برگشت از خرید";
                                        break;
                                    case 'R':
                                        theItem.TextInvoiceTitle = "رستوران";
                                        break;
                                }
                            }
                            else
                                theItem.TextInvoiceTitle = "";

                            SanadDTO_List.Add(theItem);
                        }
                        else
                        {
                            // Any other Col_Code takes the account name from SarfaslDA, the same
                            // way as the "E" detail rows in the "F" branch.
                            SarfaslDA theSarfaslDA = new SarfaslDA();
                            MoienWithProductDTO theItem = new MoienWithProductDTO();
                            theItem.SanadId = _SanadId;
                            if (_InvoiceId > 0)
                                theItem.SanadNumber = theInvoiceDATA.InvoiceNumber;
                            else
                                theItem.SanadNumber = SanadDTO_List_Temp[i].SanadNumber;

                            theItem.SanadDate = SanadDTO_List_Temp[i].SanadDate;

                            theItem.Comment = SanadDTO_List_Temp[i].Comment;
                            // Same three-code concatenation as in the "F" branch; the resulting
                            // name is placed before the fixed suffix in CommentLine.
                            string SarfaslName = theSarfaslDA.GetSarfaslNameByCode(theSanadDATA.SanadDetails[j].Col_Code + theSanadDATA.SanadDetails[j].Moien_Code + theSanadDATA.SanadDetails[j].Tafzili_Code);
                            if (_InvoiceId == 0)
                                theItem.CommentLine = SarfaslName + " بر اساس سند شماره ";
                            else
                                theItem.CommentLine = SarfaslName + " بر اساس فاکتور شماره ";
                            theItem.Few = 1;
                            if (theSanadDATA.SanadDetails[j].Bes > 0)
                                theItem.Price = theSanadDATA.SanadDetails[j].Bes;
                            else
                                theItem.Price = theSanadDATA.SanadDetails[j].Bed;

                            theItem.Bed = theSanadDATA.SanadDetails[j].Bes;
                            theItem.Bes = theSanadDATA.SanadDetails[j].Bed;
                            theItem.Mandeh = 0;
                            theItem.TypeLine = "A";
                            if (_InvoiceId > 0)
                            {
                                switch (theInvoiceDATA.InvoiceType)
                                {
                                    case 'F':
                                        theItem.TextInvoiceTitle = "فروش";
                                        break;
                                    case 'K':
                                        theItem.TextInvoiceTitle = "خرید";
                                        break;
                                    case 'Y':
                                        theItem.TextInvoiceTitle = "برگشت از فروش";
                                        break;
                                    case 'X':
                                        theItem.TextInvoiceTitle = "برگشت از خرید";
                                        break;
                                    case 'R':
                                        theItem.TextInvoiceTitle = "رستوران";
                                        break;
                                }
                            }
                            else
                            {
                                theItem.TextInvoiceTitle = "سند";
                            }


                            SanadDTO_List.Add(theItem);
                        }

                    }
                }
            }

            // The opening row also zeroes Few and Price and blanks the title and TypeLine, so it
            // cannot be taken for any of the derived row kinds.
            MoienWithProductDTO MandehDTO = new MoienWithProductDTO();
            MandehDTO.SanadId = 0;
            MandehDTO.SanadNumber = "";
            MandehDTO.SanadDate = "";
            MandehDTO.Comment = "";
            MandehDTO.CommentLine = "منقول از قبل";
            MandehDTO.Bed = _SumBed;
            MandehDTO.Bes = _SumBes;
            MandehDTO.Few = 0;
            MandehDTO.Price = 0;
            MandehDTO.TextInvoiceTitle = "";
            MandehDTO.TypeLine = "";
            // The test uses the raw row count, but both branches leave the opening row at index 0
            // whether or not the expansion produced rows.
            if (SanadDTO_List_Temp.Count > 0)
                SanadDTO_List.Insert(0, MandehDTO);
            else
                SanadDTO_List.Add(MandehDTO);


            // Same opening-balance rule as GetCustomerMoien: SumBed minus SumBes, with the label
            // chosen by sign.
            MandehDTO.AbsMandeh = Math.Abs(_SumBed - _SumBes);
            MandehDTO.Mandeh = _SumBed - _SumBes;
            if (MandehDTO.Mandeh > 0)
                MandehDTO.Tashkhis = "بد";
            else if (MandehDTO.Mandeh < 0)
                MandehDTO.Tashkhis = "بس";
            else
                MandehDTO.Tashkhis = "---";


            // Element 0 is the opening row, which seeds the running balance for the expanded list.
            SanadDTO_List[0].Mandeh = MandehDTO.Mandeh;
            SanadDTO_List[0].AbsMandeh = MandehDTO.AbsMandeh;
            SanadDTO_List[0].Tashkhis = MandehDTO.Tashkhis;

          
            // Same running-balance rule as GetCustomerMoien, applied to the expanded rows; e.g.
            // opening 0 followed by item rows Bed 700 and Bed 500 gives Mandeh 700 and then 1200.
            for (int i = 1; i < SanadDTO_List.Count; i++)
            {

                decimal PrevMandeh = SanadDTO_List[i-1].Mandeh;
                decimal NewMandeh = PrevMandeh + SanadDTO_List[i].Bed - SanadDTO_List[i].Bes;

                SanadDTO_List[i].Mandeh = NewMandeh;
                SanadDTO_List[i].AbsMandeh = Math.Abs(NewMandeh);

                if (SanadDTO_List[i].Mandeh > 0)
                    SanadDTO_List[i].Tashkhis = "بد";
                else if (SanadDTO_List[i].Mandeh < 0)
                    SanadDTO_List[i].Tashkhis = "بس";
                else
                    SanadDTO_List[i].Tashkhis = "---";
            }
            // Like GetCustomerMoien, the list always holds at least the opening row.
            return SanadDTO_List;
        }
        /// <summary>
        /// Loads only the detail lines of one document, in SanadDetailId order, into a new
        /// SanadDATA whose only header field set is SanadId. An id with no detail lines gives an
        /// object with nothing added to SanadDetails.
        /// </summary>
        private SanadDATA GetById(int SanadId)
        {
            SanadDATA Item = new SanadDATA();
            Item.SanadId = SanadId;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    // Only the columns that GetCustomerMoienWithProduct needs are selected: the
                    // three account codes, both amounts, the line comment and TypeLine.
                    theCommand.CommandText = "SELECT     dbo.SanadDetail.Col_Code, dbo.SanadDetail.Moien_Code, dbo.SanadDetail.Tafzili_Code" +
                        ",  dbo.SanadDetail.Bed, dbo.SanadDetail.Bes " +
                        ",  dbo.SanadDetail.CommentLine, dbo.SanadDetail.TypeLine" +
                        "   FROM         dbo.SanadDetail " +
                        "   where dbo.SanadDetail.SanadId=@SanadId " +
                        "   Order  by dbo.SanadDetail.SanadDetailId ";
                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@SanadId", SanadId);
                    try
                    {
                        theConnection.Open();
                        using (SqlDataReader myReader = theCommand.ExecuteReader())
                        {
                            int ordCol_Code = myReader.GetOrdinal("Col_Code");
                            int ordMoien_Code = myReader.GetOrdinal("Moien_Code");
                            int ordTafzili_Code = myReader.GetOrdinal("Tafzili_Code");

                            int ordBed = myReader.GetOrdinal("Bed");
                            int ordBes = myReader.GetOrdinal("Bes");
                            int ordCommentLine = myReader.GetOrdinal("CommentLine");
                            int ordTypeLine = myReader.GetOrdinal("TypeLine");

                            while (myReader.Read())
                            {
                                SanadDetailsDATA SanadDetailItem = new SanadDetailsDATA();
                                // Codes are read as strings, which keeps the exact text that the
                                // Col_Code comparisons and the name lookup concatenation depend
                                // on.
                                if (!myReader.IsDBNull(ordCol_Code)) SanadDetailItem.Col_Code = myReader[ordCol_Code].ToString();
                                if (!myReader.IsDBNull(ordMoien_Code)) SanadDetailItem.Moien_Code = myReader[ordMoien_Code].ToString();
                                if (!myReader.IsDBNull(ordTafzili_Code)) SanadDetailItem.Tafzili_Code = myReader[ordTafzili_Code].ToString();

                                // The direct unboxing cast needs the column to come back as a .NET
                                // decimal; a column of any other SQL type would throw
                                // InvalidCastException here.
                                if (!myReader.IsDBNull(ordBed)) SanadDetailItem.Bed = (decimal)myReader[ordBed];
                                if (!myReader.IsDBNull(ordBes)) SanadDetailItem.Bes = (decimal)myReader[ordBes];
                                if (!myReader.IsDBNull(ordCommentLine)) SanadDetailItem.CommentLine = myReader[ordCommentLine].ToString();
                                if (!myReader.IsDBNull(ordTypeLine)) SanadDetailItem.TypeLine = myReader[ordTypeLine].ToString();

                                Item.SanadDetails.Add(SanadDetailItem);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are passed up unchanged, so a failed load aborts the whole ledger
                        // expansion that called it.
                        throw;
                    }
                }
            }
            return Item;
        }
        /// <summary>
        /// Gives a SanadNumber1 for a document dated SanadDate. If any document is dated later, it
        /// returns the highest SanadNumber1 dated on or before that date, with no increment;
        /// otherwise it returns the overall maximum plus 1. E.g. numbers 1–10 up to the date and
        /// 11–15 after it give 10, while no later documents and a maximum of 15 give 16.
        /// </summary>
        public int RetMaxSanadNumber1(DateTime SanadDate)
        {
            int SanadNumber1 = 0;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    // ExecuteScalar returns the first column of the first matching row, or null
                    // when no document is dated after SanadDate; only that presence decides which
                    // branch runs.
                    theCommand.CommandText = "Select SanadNumber1 from Sanad " +
                                             " where SanadDate>@SanadDate ";
                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@SanadDate", SanadDate);
                    try
                    {
                        theConnection.Open();
                        Object MyTemp = theCommand.ExecuteScalar();

                        // A null result means there are no later documents, so the else branch
                        // uses the overall maximum plus 1.
                        if (MyTemp != null)
                        {
                            // An empty string here only comes from a DBNull SanadNumber1 in the
                            // first later row, which also leads to the overall maximum plus 1.
                            if (MyTemp.ToString() != "")
                            {
                                using (SqlCommand theCommand2 = new SqlCommand())
                                {
                                    theCommand2.Connection = theConnection;
                                    theCommand2.CommandType = CommandType.Text;
                                    theCommand2.CommandText = "Select Max(SanadNumber1) From Sanad " +
                                                             " where SanadDate<=@SanadDate ";
                                    theCommand2.Parameters.Clear();
                                    theCommand2.Parameters.AddWithValue("@SanadDate", SanadDate);
                                    MyTemp = theCommand2.ExecuteScalar();
                                    // MAX always returns one row, so MyTemp is not null here; with
                                    // no document on or before the date it is DBNull, its text is
                                    // empty, and the result stays 0.
                                    if (MyTemp.ToString() != "")
                                    {
                                        SanadNumber1 = Convert.ToInt32(MyTemp);
                                    }
                                }
                            }
                            else
                            {
                                using (SqlCommand theCommand3 = new SqlCommand())
                                {
                                    theCommand3.Connection = theConnection;
                                    theCommand3.CommandType = CommandType.Text;
                                    theCommand3.CommandText = "Select Max(SanadNumber1) From Sanad ";
                                    theCommand3.Parameters.Clear();
                                    // On an empty table MAX yields DBNull, so the method returns 0
                                    // rather than 1.
                                    MyTemp = theCommand3.ExecuteScalar();
                                    if (MyTemp != null)
                                    {
                                        if (MyTemp.ToString() != "")
                                        {
                                            // The next number is one past the highest existing
                                            // SanadNumber1, whatever its date.
                                            SanadNumber1 = Convert.ToInt32(MyTemp) + 1;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            using (SqlCommand theCommand2 = new SqlCommand())
                            {
                                theCommand2.Connection = theConnection;
                                theCommand2.CommandType = CommandType.Text;
                                theCommand2.CommandText = "Select Max(SanadNumber1) From Sanad ";
                                theCommand2.Parameters.Clear();
                                MyTemp = theCommand2.ExecuteScalar();
                                if (MyTemp != null)
                                {
                                    if (MyTemp.ToString() != "")
                                    {
                                        // Same rule as the other branch: the overall maximum plus
                                        // 1, or 0 when the table has no numbers.
                                        SanadNumber1 = Convert.ToInt32(MyTemp) + 1;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                }
            }
            return SanadNumber1;
        }
        /// <summary>
        /// Returns the next SanadNumber2 under a given SanadNumber1: the current maximum plus 1
        /// when any document uses that SanadNumber1, otherwise 0. E.g. existing 125/0 and 125/1
        /// give 2, an unused 126 gives 0, and 0 is the value the ledger query shows without a
        /// slash.
        /// </summary>
        public int RetMaxSanadNumber2(int SanadNumber1)
        {
            int SanadNumber2 = 0;
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    // The first query only tests whether any document has this SanadNumber1; the
                    // maximum is taken by the second query on the same open connection.
                    theCommand.CommandText = "Select SanadNumber1 From Sanad " +
                        " where SanadNumber1=@SanadNumber1 ";
                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@SanadNumber1", SanadNumber1);
                    try
                    {
                        theConnection.Open();
                        Object myTemp = theCommand.ExecuteScalar();
                        if (myTemp != null)
                        {
                            if (myTemp.ToString() != "")
                            {
                                using (SqlCommand theCommand2 = new SqlCommand())
                                {
                                    theCommand2.Connection = theConnection;
                                    theCommand2.CommandType = CommandType.Text;
                                    theCommand2.CommandText = "Select Max(SanadNumber2) " +
                                              " from Sanad where SanadNumber1=@SanadNumber1 ";
                                    theCommand2.Parameters.Clear();
                                    theCommand2.Parameters.AddWithValue("@SanadNumber1", SanadNumber1);
                                    myTemp = theCommand2.ExecuteScalar();
                                    if (myTemp != null)
                                    {
                                        // A DBNull maximum, which happens when every matching row
                                        // has a NULL SanadNumber2, leaves the result at 0.
                                        if (myTemp.ToString() != "")
                                            SanadNumber2 = Convert.ToInt32(myTemp) + 1;
                                    }
                                }
                            }
                            else
                            {
                                SanadNumber2 = 0;
                            }
                        }
                        else
                        {
                            SanadNumber2 = 0;
                        }


                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                }
            }
            return SanadNumber2;
        }
        /// <summary>
        /// Inserts one document and its details using the caller's command, so its connection must
        /// already be open, and any transaction on it covers all the writes. It returns the id
        /// produced by the InsertToSanad procedure, or 0 when anything fails.
        /// </summary>
        public int Insert(SanadDATA Sanad_Data, SqlCommand theCommand)
        {
            int SanadId = 0;

            // The caller's command is changed in place: its type, text and parameters are replaced
            // here, and SanadDetailDA.Insert is given the same command afterwards.
            theCommand.CommandType = CommandType.StoredProcedure;
            theCommand.CommandText = "InsertToSanad";
            theCommand.Parameters.Clear();
            // Every SanadDATA header field is passed to the procedure as a parameter; AddWithValue
            // infers each SQL type from the .NET value.
            theCommand.Parameters.AddWithValue("@SanadNumber1", Sanad_Data.SanadNumber1);
            theCommand.Parameters.AddWithValue("@SanadNumber2", Sanad_Data.SanadNumber2);
            theCommand.Parameters.AddWithValue("@SanadDate", Sanad_Data.SanadDate);
            theCommand.Parameters.AddWithValue("@Comment", Sanad_Data.Comment);
            theCommand.Parameters.AddWithValue("@End_Save", Sanad_Data.End_Save);
            theCommand.Parameters.AddWithValue("@SaveFromInvoice", Sanad_Data.SaveFromInvoice);
            theCommand.Parameters.AddWithValue("@SaveFromAuto", Sanad_Data.SaveFromAuto);
            theCommand.Parameters.AddWithValue("@UserId", Sanad_Data.UserId);
            theCommand.Parameters.AddWithValue("@StatusId", Sanad_Data.StatusId);
            theCommand.Parameters.AddWithValue("@SanadType", Sanad_Data.SanadType);
            theCommand.Parameters.AddWithValue("@SanadTime", Sanad_Data.SanadTime);
            theCommand.Parameters.AddWithValue("@VasetehId", Sanad_Data.VasetehId);
            theCommand.Parameters.AddWithValue("@AtfNumber", Sanad_Data.AtfNumber);

            try
            {
                // ExecuteScalar returns the first column of the first row produced by the
                // procedure, which is read as the new document id.
                Object _SanadId = theCommand.ExecuteScalar();
                if (_SanadId != null)
                    SanadId = Convert.ToInt32(_SanadId);


                SanadDetailDA theSanadDetailDA = new SanadDetailDA();

                // Details are inserted one at a time after the header, because each needs the new
                // id; they reuse the same command and so share its connection and transaction.
                for (int i = 0; i < Sanad_Data.SanadDetails.Count; i++)
                {
                    // The caller's detail objects are modified in place, so after the call each
                    // one holds the new document id.
                    Sanad_Data.SanadDetails[i].SanadId = SanadId;

                    theSanadDetailDA.Insert(Sanad_Data.SanadDetails[i], theCommand);
                }

            }
            catch (Exception ex)
            {
                // Any exception from the header or from a detail insert is swallowed and reported
                // only as a return value of 0. Whether rows already written stay in the database
                // depends on the transaction the caller manages.
                SanadId = 0;
            }


            // Callers that need to detect failure must check for 0, because this method never
            // throws for database errors.
            return SanadId;
        }
    }
}
