/*
 * Reads invoice data for reports and for price lookup by sending plain SQL text, each call on its
 * own connection built from the MyConstring string that the constructor reads once.
 * GetByIdMoienWithProduct loads one invoice header and then, on a second connection, its product
 * lines, and turns any failure into a null result. Four other methods append a caller-supplied
 * Criteria string to their query text and rethrow errors. RetLastPurchasePriceForInvoice builds
 * such a Criteria itself and takes the first row that FindLastPrice returns.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BridaRel.DATA;
using BridaRel.DTO;

namespace BridaRel.DA
{
    public class InvoiceDA
    {

        string _ConSTR = "";

        public InvoiceDA()
        {

            // Every method below opens a fresh SqlConnection from this string and disposes it
            // before returning.
            _ConSTR = System.Configuration.ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;

        }

        /// <summary>
        /// Loads one invoice's header and its lines with two separate queries. The result is null
        /// when the id has no header row or when either query fails. An invoice with no lines comes
        /// back with nothing added to InvoiceItem.
        /// </summary>
        public BridaRel.DATA.InvoiceDATA GetByIdMoienWithProduct(int Invoice_Id)
        {
            InvoiceDATA invoice = new InvoiceDATA();

            using (SqlConnection cn = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.CommandType = System.Data.CommandType.Text;
                    cm.CommandText = "SELECT      InvoiceType, InvoiceNumber" +
                                     "   FROM         dbo.Invoice where InvoiceId=@InvoiceId";
                    cm.Parameters.Clear();
                    cm.Parameters.AddWithValue("@InvoiceId", Invoice_Id);
                    try
                    {
                        cn.Open();
                        using (SqlDataReader oReader = cm.ExecuteReader())
                        {
                            // The result of Read is not checked. For an unknown id, IsDBNull then
                            // throws because there is no current row, and the catch makes the
                            // invoice null.
                            oReader.Read();
                            int colInvoiceType = oReader.GetOrdinal("InvoiceType");
                            int colInvoiceNumber = oReader.GetOrdinal("InvoiceNumber");

                            // InvoiceId is taken from the argument, because the query selects only
                            // the type and the number.
                            invoice.InvoiceId = Invoice_Id;
                            // If the column arrives as a string, Convert.ToChar needs exactly one
                            // character. Any other length throws, and the catch nulls the invoice.
                            if (!oReader.IsDBNull(colInvoiceType)) invoice.InvoiceType = Convert.ToChar(oReader[colInvoiceType]);
                            if (!oReader.IsDBNull(colInvoiceNumber)) invoice.InvoiceNumber = Convert.ToString(oReader[colInvoiceNumber]);

                        }
                    }
                    catch (Exception ex)
                    {
                        invoice = null;
                    }
                }
            }

            // Lines are fetched only when the header loaded. A failure in this second query also
            // sets the whole invoice to null, which discards the header already read.
            if (invoice != null)
            {
                using (SqlConnection cn = new SqlConnection(_ConSTR))
                {
                    using (SqlCommand cm = new SqlCommand())
                    {
                        cm.Connection = cn;
                        cm.CommandType = System.Data.CommandType.Text;
                        // Despite their aliases, SumFew and SumPrice are the per-line Few and
                        // Price with no grouping, so one item is added per InvoiceItem row. The
                        // inner join drops any line whose ProductId has no Product row.
                        cm.CommandText = "SELECT  dbo.Product.ProductName, dbo.InvoiceItem.Few AS SumFew, " +
                                         " dbo.InvoiceItem.Price AS SumPrice, dbo.InvoiceItem.SubTotalPrice " +
                                         " FROM   dbo.InvoiceItem INNER JOIN  dbo.Product ON dbo.InvoiceItem.ProductId = dbo.Product.ProductId " +
                                         " where InvoiceId=@InvoiceId";
                        cm.Parameters.Clear();
                        cm.Parameters.AddWithValue("@InvoiceId", Invoice_Id);
                        try
                        {
                            cn.Open();
                            using (SqlDataReader oReader = cm.ExecuteReader())
                            {
                                // GetOrdinal works from the result schema before any row is read,
                                // so an invoice with no lines just skips the loop.
                                int colProductName = oReader.GetOrdinal("ProductName");
                                int colSumFew = oReader.GetOrdinal("SumFew");
                                int colSumPrice = oReader.GetOrdinal("SumPrice");
                                int colSubTotalPrice = oReader.GetOrdinal("SubTotalPrice");

                                while (oReader.Read())
                                {
                                    InvoiceItemDATA item = new InvoiceItemDATA();
                                    if (!oReader.IsDBNull(colProductName)) item.ProductName = Convert.ToString(oReader[colProductName]);
                                    if (!oReader.IsDBNull(colSumFew)) item.SumFew = Convert.ToDecimal(oReader[colSumFew]);
                                    if (!oReader.IsDBNull(colSumPrice)) item.SumPrice = Convert.ToDecimal(oReader[colSumPrice]);
                                    if (!oReader.IsDBNull(colSubTotalPrice)) item.SubTotalPrice = Convert.ToDecimal(oReader[colSubTotalPrice]);
                                    invoice.InvoiceItem.Add(item);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            invoice = null;
                        }
                    }
                }
            }

            return invoice;
        }

        /// <summary>
        /// Returns invoice lines grouped and ordered by product name. Criteria is inserted between
        /// the joins and GROUP BY, so it must be empty or a complete WHERE clause over the joined
        /// tables. No leading space is needed, because the FROM text already ends with one.
        /// </summary>
        public List<InvoiceItemDATA> GetInvoiceItemList(string Criteria)
        {

            List<InvoiceItemDATA> InvoiceItemList = new List<InvoiceItemDATA>();

            using (SqlConnection cn = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.CommandType = System.Data.CommandType.Text;

                    cm.CommandText = "SELECT     TOP (100) PERCENT dbo.Anbar.AnbarName, dbo.ProductMainGroup.ProductMainGroupName, dbo.ProductSubGroup.ProductSubGroupName, " +
                    "  dbo.InvoiceItem.ProductCode, dbo.Product.ProductName, dbo.UOM.UOMName, SUM(dbo.InvoiceItem.Few) AS SumFew, dbo.InvoiceItem.Price, " +
                    "   CAST(SUM(dbo.InvoiceItem.Few * dbo.InvoiceItem.Price ) AS Decimal(18,6)) AS SumPrice , dbo.InvoiceItem.DiscountPercent, " +
                    " SUM(dbo.InvoiceItem.DiscountValue) AS DiscountValue , " +
                    " dbo.InvoiceItem.Maliat, dbo.InvoiceItem.Avarez , " +
                    "  CAST( SUM( dbo.InvoiceItem.Few  * dbo.InvoiceItem.Price) -Sum(dbo.InvoiceItem.DiscountValue) + Sum(dbo.InvoiceItem.Maliat)+ Sum(dbo.InvoiceItem.Avarez) AS Decimal(18,6)) AS TotalPrice " +
                    "   FROM         dbo.Invoice INNER JOIN " +
                    "  dbo.InvoiceItem ON dbo.Invoice.InvoiceId = dbo.InvoiceItem.InvoiceId INNER JOIN " +
                    "  dbo.Product_Anbar ON dbo.InvoiceItem.AnbarId = dbo.Product_Anbar.AnbarId AND dbo.InvoiceItem.ProductId = dbo.Product_Anbar.ProductId INNER JOIN " +
                    "  dbo.Product ON dbo.Product_Anbar.ProductId = dbo.Product.ProductId INNER JOIN " +
                    "  dbo.Anbar ON dbo.Product_Anbar.AnbarId = dbo.Anbar.AnbarId INNER JOIN " +
                    "  dbo.UOM ON dbo.InvoiceItem.UOMId = dbo.UOM.UOMId INNER JOIN " +
                    "  dbo.ProductSubGroup ON dbo.Product.ProductSubGroupId = dbo.ProductSubGroup.ProductSubGroupId INNER JOIN " +
                    "  dbo.ProductMainGroup ON dbo.ProductSubGroup.ProductMainGroupId = dbo.ProductMainGroup.ProductMainGroupId ";

                    cm.CommandText = cm.CommandText + Criteria;
                    // DiscountValue, Maliat and Avarez are grouping columns, so lines with the
                    // same product and price that differ in any of them stay in separate rows.
                    cm.CommandText = cm.CommandText + " GROUP BY dbo.Anbar.AnbarName, dbo.ProductMainGroup.ProductMainGroupName, " +
                         " dbo.ProductSubGroup.ProductSubGroupName, dbo.InvoiceItem.ProductCode, " +
                          " dbo.Product.ProductName, dbo.UOM.UOMName, dbo.InvoiceItem.Price , dbo.InvoiceItem.DiscountPercent, " +
                        " dbo.InvoiceItem.DiscountValue, dbo.InvoiceItem.Maliat, dbo.InvoiceItem.Avarez ";


                    // This ORDER BY sets the row order. TOP (100) PERCENT in the select list still
                    // returns every row.
                    cm.CommandText = cm.CommandText + " ORDER BY dbo.Product.ProductName  ";

                    cm.Parameters.Clear();
                    try
                    {
                        cn.Open();
                        using (SqlDataReader oReader = cm.ExecuteReader())
                        {

                            while (oReader.Read())
                            {
                                InvoiceItemDATA item = new InvoiceItemDATA();
                                // The column set is the same for every row, so these lookups
                                // resolve to the same positions on each pass.
                                int colAnbarName = oReader.GetOrdinal("AnbarName");
                                int colProductMainGroupName = oReader.GetOrdinal("ProductMainGroupName");
                                int colProductSubGroupName = oReader.GetOrdinal("ProductSubGroupName");
                                int colProductCode = oReader.GetOrdinal("ProductCode");
                                int colProductName = oReader.GetOrdinal("ProductName");
                                int colUOMName = oReader.GetOrdinal("UOMName");
                                int colSumFew = oReader.GetOrdinal("SumFew");
                                int colPrice = oReader.GetOrdinal("Price");
                                int colSumPrice = oReader.GetOrdinal("SumPrice");
                                int colDiscountPercent = oReader.GetOrdinal("DiscountPercent");
                                int colDiscountValue = oReader.GetOrdinal("DiscountValue");
                                int colMaliat = oReader.GetOrdinal("Maliat");
                                int colAvarez = oReader.GetOrdinal("Avarez");
                                int colTotalPrice = oReader.GetOrdinal("TotalPrice");

                                if (!oReader.IsDBNull(colAnbarName)) item.AnbarName = Convert.ToString(oReader[colAnbarName]);
                                if (!oReader.IsDBNull(colProductMainGroupName)) item.ProductMainGroupName = Convert.ToString(oReader[colProductMainGroupName]);
                                if (!oReader.IsDBNull(colProductSubGroupName)) item.ProductSubGroupName = Convert.ToString(oReader[colProductSubGroupName]);
                                if (!oReader.IsDBNull(colProductCode)) item.ProductCode = Convert.ToString(oReader[colProductCode]);
                                if (!oReader.IsDBNull(colProductName)) item.ProductName = Convert.ToString(oReader[colProductName]);
                                if (!oReader.IsDBNull(colUOMName)) item.UOMName = Convert.ToString(oReader[colUOMName]);
                                if (!oReader.IsDBNull(colSumFew)) item.SumFew = Convert.ToDecimal(oReader[colSumFew]);
                                if (!oReader.IsDBNull(colPrice)) item.Price = Convert.ToDecimal(oReader[colPrice]);
                                if (!oReader.IsDBNull(colSumPrice)) item.SumPrice = Convert.ToDecimal(oReader[colSumPrice]);
                                if (!oReader.IsDBNull(colDiscountPercent)) item.DiscountPercent = Convert.ToDecimal(oReader[colDiscountPercent]);
                                if (!oReader.IsDBNull(colDiscountValue)) item.DiscountValue = Convert.ToDecimal(oReader[colDiscountValue]);
                                if (!oReader.IsDBNull(colMaliat)) item.Maliat = Convert.ToDecimal(oReader[colMaliat]);
                                if (!oReader.IsDBNull(colAvarez)) item.Avarez = Convert.ToDecimal(oReader[colAvarez]);
                                if (!oReader.IsDBNull(colTotalPrice)) item.TotalPrice = Convert.ToDecimal(oReader[colTotalPrice]);

                                InvoiceItemList.Add(item);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Errors reach the caller unchanged, unlike in GetByIdMoienWithProduct,
                        // which returns null instead.
                        throw;
                    }
                }
            }
            return InvoiceItemList;
        }

        /// <summary>
        /// Totals the grouped rows behind GetInvoiceItemList. The derived table repeats that
        /// method's joins, Criteria position and GROUP BY, and the outer query sums SumFew,
        /// TotalPrice, SumPrice and DiscountValue over it. Changing the grouping in only one of the
        /// two methods makes these totals stop matching the listed rows.
        /// </summary>
        public List<ForoshResultDATA> GetForoshResult(string Criteria)
        {

            List<ForoshResultDATA> DataList = new List<ForoshResultDATA>();

            using (SqlConnection cn = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.CommandType = System.Data.CommandType.Text;

                    // An aggregate without GROUP BY yields exactly one row even when Criteria
                    // matches nothing, and ISNULL turns those empty sums into 0, so a successful
                    // call returns a one-element list. SumNakhalesTotalPrice is cast to
                    // decimal(18,0), which rounds 1234.50 to 1235. The other totals keep their
                    // scale.
                    cm.CommandText = "SELECT    ISNULL(SUM(SumFew), 0) AS TotalSumFew, ISNULL(SUM(TotalPrice), 0) AS SumTotalPrice" +
                                     " ,  CAST(ISNULL(SUM(SumPrice), 0) AS decimal(18, 0)) AS SumNakhalesTotalPrice, ISNULL(SUM(DiscountValue), 0) AS SumTakhfifSatri " +
                                     " FROM         (SELECT     TOP (100) PERCENT dbo.Anbar.AnbarName, dbo.ProductMainGroup.ProductMainGroupName, dbo.ProductSubGroup.ProductSubGroupName, " +
                                     "                        dbo.InvoiceItem.ProductCode, dbo.Product.ProductName, dbo.UOM.UOMName, SUM(dbo.InvoiceItem.Few) AS SumFew, " +
                                     "                        dbo.InvoiceItem.Price, SUM(dbo.InvoiceItem.Few * dbo.InvoiceItem.Price) AS SumPrice, dbo.InvoiceItem.DiscountPercent, " +
                                     "                        SUM(dbo.InvoiceItem.DiscountValue) AS DiscountValue, dbo.InvoiceItem.Maliat, dbo.InvoiceItem.Avarez, " +
                                     "                        SUM(dbo.InvoiceItem.Few * dbo.InvoiceItem.Price) - SUM(dbo.InvoiceItem.DiscountValue) + SUM(dbo.InvoiceItem.Maliat) " +
                                     "                       + SUM(dbo.InvoiceItem.Avarez) AS TotalPrice " +
                                     " FROM         dbo.Invoice INNER JOIN " +
                                     "                       dbo.InvoiceItem ON dbo.Invoice.InvoiceId = dbo.InvoiceItem.InvoiceId INNER JOIN " +
                                     "                       dbo.Product_Anbar ON dbo.InvoiceItem.AnbarId = dbo.Product_Anbar.AnbarId AND " +
                                     "                       dbo.InvoiceItem.ProductId = dbo.Product_Anbar.ProductId INNER JOIN " +
                                     "                       dbo.Product ON dbo.Product_Anbar.ProductId = dbo.Product.ProductId INNER JOIN " +
                                     "                       dbo.Anbar ON dbo.Product_Anbar.AnbarId = dbo.Anbar.AnbarId INNER JOIN " +
                                     "                       dbo.UOM ON dbo.InvoiceItem.UOMId = dbo.UOM.UOMId INNER JOIN " +
                                     "                       dbo.ProductSubGroup ON dbo.Product.ProductSubGroupId = dbo.ProductSubGroup.ProductSubGroupId INNER JOIN " +
                                     "                       dbo.ProductMainGroup ON dbo.ProductSubGroup.ProductMainGroupId = dbo.ProductMainGroup.ProductMainGroupId " + Criteria +
                                     " GROUP BY dbo.Anbar.AnbarName, dbo.ProductMainGroup.ProductMainGroupName, dbo.ProductSubGroup.ProductSubGroupName, " +
                                     "                       dbo.InvoiceItem.ProductCode, dbo.Product.ProductName, dbo.UOM.UOMName, dbo.InvoiceItem.Price, dbo.InvoiceItem.DiscountPercent, " +
                                     "                       dbo.InvoiceItem.DiscountValue, dbo.InvoiceItem.Maliat, dbo.InvoiceItem.Avarez) AS derivedtbl_1 ";


                    cm.Parameters.Clear();
                    try
                    {
                        cn.Open();
                        using (SqlDataReader oReader = cm.ExecuteReader())
                        {

                            // This loop runs exactly once, for the single aggregate row.
                            while (oReader.Read())
                            {
                                ForoshResultDATA item = new ForoshResultDATA();
                                int colTotalSumFew = oReader.GetOrdinal("TotalSumFew");
                                int colSumTotalPrice = oReader.GetOrdinal("SumTotalPrice");
                                int colSumNakhalesTotalPrice = oReader.GetOrdinal("SumNakhalesTotalPrice");
                                int colSumTakhfifSatri = oReader.GetOrdinal("SumTakhfifSatri");


                                if (!oReader.IsDBNull(colTotalSumFew)) item.TotalSumFew = Convert.ToDecimal(oReader[colTotalSumFew]);
                                if (!oReader.IsDBNull(colSumTotalPrice)) item.SumTotalPrice = Convert.ToDecimal(oReader[colSumTotalPrice]);
                                if (!oReader.IsDBNull(colSumNakhalesTotalPrice)) item.SumNakhalesTotalPrice = Convert.ToDecimal(oReader[colSumNakhalesTotalPrice]);
                                if (!oReader.IsDBNull(colSumTakhfifSatri)) item.SumTakhfifSatri = Convert.ToDecimal(oReader[colSumTakhfifSatri]);


                                DataList.Add(item);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return DataList;
        }

        /// <summary>
        /// Sums seven columns over the dbo.Invoice rows that Criteria selects. Criteria is appended
        /// straight after FROM dbo.Invoice, so it may refer only to that table's columns or be
        /// empty.
        /// </summary>
        public ForoshResultEndReportDATA GetForoshResultEndReport(string Criteria)
        {
            ForoshResultEndReportDATA DataList = new ForoshResultEndReportDATA();

            using (SqlConnection cn = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.CommandType = System.Data.CommandType.Text;

                    // Only GerdShodeh is wrapped in ISNULL. When no invoice matches, the single
                    // row holds NULL for the other six sums, the IsDBNull checks skip them, and
                    // those properties keep the values a new ForoshResultEndReportDATA starts
                    // with.
                    cm.CommandText = "SELECT     SUM(TotalCharge) AS TotalEzafat,  SUM(TotalDiscount) AS TotalKosorat, SUM(FNaghd) AS Naghd, SUM(Fcart) AS Cart, SUM(FCheck) AS MyCheck, SUM(FNesieh) AS Nesieh, ISNULL(SUM(GerdShodeh), 0) AS SumGerdShodeh " +
                                     " FROM         dbo.Invoice ";

                    cm.CommandText = cm.CommandText + Criteria;


                    cm.Parameters.Clear();
                    try
                    {
                        cn.Open();
                        using (SqlDataReader oReader = cm.ExecuteReader())
                        {
                            // The aggregate always returns one row, so this unchecked Read lands
                            // on it.
                            oReader.Read();
                            int colTotalEzafat = oReader.GetOrdinal("TotalEzafat");
                            int colTotalKosorat = oReader.GetOrdinal("TotalKosorat");
                            int colNaghd = oReader.GetOrdinal("Naghd");
                            int colCart = oReader.GetOrdinal("Cart");
                            int colMyCheck = oReader.GetOrdinal("MyCheck");
                            int colNesieh = oReader.GetOrdinal("Nesieh");
                            int colSumGerdShodeh = oReader.GetOrdinal("SumGerdShodeh");

                            if (!oReader.IsDBNull(colTotalEzafat)) DataList.TotalEzafat = Convert.ToDecimal(oReader[colTotalEzafat]);
                            if (!oReader.IsDBNull(colTotalKosorat)) DataList.TotalKosorat = Convert.ToDecimal(oReader[colTotalKosorat]);
                            if (!oReader.IsDBNull(colNaghd)) DataList.Naghd = Convert.ToDecimal(oReader[colNaghd]);
                            if (!oReader.IsDBNull(colCart)) DataList.Cart = Convert.ToDecimal(oReader[colCart]);
                            if (!oReader.IsDBNull(colMyCheck)) DataList.MyCheck = Convert.ToDecimal(oReader[colMyCheck]);
                            if (!oReader.IsDBNull(colNesieh)) DataList.Nesieh = Convert.ToDecimal(oReader[colNesieh]);
                            if (!oReader.IsDBNull(colSumGerdShodeh)) DataList.SumGerdShodeh = Convert.ToDecimal(oReader[colSumGerdShodeh]);
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return DataList;
        }

        /// <summary>
        /// Lists invoice lines newest first, by InvoiceDate and then by TimeUser. Criteria sits
        /// between the joins and ORDER BY, so it must be empty or a WHERE clause over the joined
        /// tables. The inner joins drop any line whose invoice has no matching Customer or Sanad
        /// row, or whose item has no UOM or Anbar row.
        /// </summary>
        public IList<LastProductPriceDTO> FindLastPrice(string Criteria)
        {

            IList<LastProductPriceDTO> ResultList = new List<LastProductPriceDTO>();
            using (SqlConnection cn = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.CommandType = System.Data.CommandType.Text;

                    // Few is multiplied and Price divided by FewInUOM: Few 2, FewInUOM 12 and
                    // Price 240 give Few 24 and Price 20. A FewInUOM of 0 makes SQL Server raise a
                    // divide-by-zero error, which is rethrown. SanadNumber is sanadnumber1 alone
                    // when sanadnumber2 is 0, and otherwise both numbers joined by a slash, so 57
                    // and 3 give 57/3.
                    cm.CommandText = " SELECT "
                        + "    TOP (100) PERCENT dbo.Invoice.InvoiceDate, "
                        + " dbo.Customer.FirstName + ' ' + dbo.Customer.LastName AS CustomerName,  "
                        + " CONVERT(decimal(18, 6), dbo.InvoiceItem.Few * dbo.InvoiceItem.FewInUOM) AS Few , "
                        + "dbo.UOM.UOMName,   "
                        + "dbo.Invoice.InvoiceNumber, "
                        + "CONVERT(decimal(18, 6), dbo.InvoiceItem.Price / dbo.InvoiceItem.FewInUOM) AS Price, "
                        + "CAST((CASE WHEN dbo.Sanad.sanadnumber2 = 0 THEN CAST(dbo.Sanad.sanadnumber1 AS varchar(10))   "
                        + " ELSE CAST(dbo.Sanad.sanadnumber1 AS varchar(10)) + '/' + CAST(dbo.Sanad.sanadnumber2  AS varchar(5)) END) AS varchar(15)) AS SanadNumber,    "
                        + "dbo.Anbar.AnbarName , ISNULL(dbo.InvoiceItem.DiscountPercent,0) as DiscountPercent, "
                        + " ISNULL(dbo.InvoiceItem.DiscountValue,0) as DiscountValue "
                        + " FROM         dbo.Invoice INNER JOIN "
                        + "  dbo.InvoiceItem ON dbo.Invoice.InvoiceId = dbo.InvoiceItem.InvoiceId INNER JOIN "
                        + "  dbo.Customer ON dbo.Invoice.CustomerId = dbo.Customer.CustomerId INNER JOIN "
                        + "  dbo.Sanad ON dbo.Invoice.SanadId = dbo.Sanad.SanadId INNER JOIN "
                        + "  dbo.UOM ON dbo.InvoiceItem.UOMId = dbo.UOM.UOMId INNER JOIN "
                        + "  dbo.Anbar ON dbo.InvoiceItem.AnbarId = dbo.Anbar.AnbarId " + Criteria
                        + " ORDER BY dbo.Invoice.InvoiceDate DESC , dbo.Invoice.TimeUser DESC ";



                    cm.Parameters.Clear();
                    try
                    {
                        cn.Open();
                        using (SqlDataReader oReader = cm.ExecuteReader())
                        {

                            while (oReader.Read())
                            {
                                LastProductPriceDTO item = new LastProductPriceDTO();
                                // There are no IsDBNull checks here. Convert.ToString turns a null
                                // text column into an empty string, for example CustomerName when
                                // either name part is null under SQL Server's default null
                                // concatenation. A null date or number makes Convert throw, and
                                // that exception propagates. DiscountPercent and DiscountValue are
                                // set to 0 by ISNULL in the query.
                                item.InvoiceDate = Convert.ToDateTime(oReader["InvoiceDate"]);
                                item.CustomerName = Convert.ToString(oReader["CustomerName"]);
                                item.Few = Convert.ToDecimal(oReader["Few"]);
                                item.UOMName = Convert.ToString(oReader["UOMName"]);
                                item.Price = Convert.ToDecimal(oReader["Price"]);
                                item.InvoiceNumber = Convert.ToString(oReader["InvoiceNumber"]);
                                item.SanadNumber = Convert.ToString(oReader["SanadNumber"]);
                                item.AnbarName = Convert.ToString(oReader["AnbarName"]);
                                item.DiscountPercent = Convert.ToDecimal(oReader["DiscountPercent"]);
                                item.DiscountValue = Convert.ToDecimal(oReader["DiscountValue"]);

                                ResultList.Add(item);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return ResultList;
        }

        /// <summary>
        /// Returns the FewInUOM-divided price from the latest line for ProductId on an invoice of
        /// type 'K' dated on or before _Date. It returns 0 when no such line exists.
        /// </summary>
        public decimal RetLastPurchasePriceForInvoice(int ProductId, String _Date)
        {
            decimal Price = 0;

            CommonDA CommonDA = new CommonDA();

            // _Date goes through CommonDA.ShamsiToMiladi and is written as yyyy-MM-dd with the
            // invariant culture, so the date literal does not change with the thread's culture.
            // ProductId is an int and is written into the text directly.
            IList<LastProductPriceDTO> LastPriceList = FindLastPrice(" Where (dbo.InvoiceItem.ProductId = "
                       + ProductId
                       + ") AND (dbo.Invoice.InvoiceType = 'K' ) AND (dbo.Invoice.InvoiceDate<= '"
                       + CommonDA.ShamsiToMiladi(_Date).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "')");

            // FindLastPrice sorts by InvoiceDate and then TimeUser, both descending, so index 0 is
            // the latest qualifying line. Rows that tie on both keys come back in whatever order
            // the server returns them.
            if (LastPriceList.Count > 0)
                Price = LastPriceList[0].Price;
            return Price;
        }

    }
}
