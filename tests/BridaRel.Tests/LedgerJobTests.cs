/*
 * Checks the ledger reports of Service1 against the rows in the shared test database. Each test
 * calls a service method with a customer id and a Shamsi date range, or with a criteria fragment,
 * and then compares the returned rows column by column. The expected figures come from Data.sql,
 * and the figures agree with each other across the methods.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace BridaRel.Tests
{
    // The ledger jobs: a customer's ledger, the account books, the date of the first permanent document.
    [Collection("Database")]
    public class LedgerJobTests
    {
        private readonly Service1 _service = new Service1();

        [Fact]
        public void GetCustomerMoien_CarriesTheBalanceFromBefore_ThenTheApprovedLinesWithARunningBalance()
        {
            // 1404/12/15 .. 1404/12/25 is 2026-03-06 .. 2026-03-16; the opening 1000 lies before it, the draft and Sara's lines stay out
            var rows = _service.GetCustomerMoien(1, "1404/12/15", "1404/12/25", false);
            Assert.Equal(new[] { "منقول از قبل", "Invoice 5001", "Paid" }, rows.Select(r => r.CommentLine));
            Assert.Equal(new[] { "", "2", "3/1" }, rows.Select(r => r.SanadNumber));
            Assert.Equal(new[] { "", "1404/12/19", "1404/12/21" }, rows.Select(r => r.SanadDate));
            // Running balance: the carried 1000, plus the invoice's 700, gives 1700, and the 300
            // payment brings it to 1400.
            Assert.Equal(new[] { 1000m, 1700m, 1400m }, rows.Select(r => r.Mandeh));
            Assert.Equal(new[] { "بد", "بد", "بد" }, rows.Select(r => r.Tashkhis));

            // The last argument true starts the balance at zero instead of carrying the earlier
            // total, so every figure is 1000 lower: 0, 700, 400.
            var fromZero = _service.GetCustomerMoien(1, "1404/12/15", "1404/12/25", true);
            Assert.Equal(new[] { 0m, 700m, 400m }, fromZero.Select(r => r.Mandeh));
            // With a zero balance, the first row's Tashkhis is three dashes rather than the label
            // that the nonzero rows carry.
            Assert.Equal("---", fromZero[0].Tashkhis);
        }

        [Fact]
        public void GetCustomerMoienWithProduct_OpensInvoicesIntoTheirItems_AndSettlementsIntoCashAndCheque()
        {
            var rows = _service.GetCustomerMoienWithProduct(1, "1404/12/15", "1404/12/25", false);
            Assert.Equal(new[] { "منقول از قبل", "Pizza ", "Tea ", "دریافت وجه نقد بر اساس سند شماره ", "دریافت چک بر اساس سند شماره " },
                rows.Select(r => r.CommentLine));
            // Item rows carry the invoice number 5001, while the settlement rows carry the
            // document number 3/1.
            Assert.Equal(new[] { "", "5001", "5001", "3/1", "3/1" }, rows.Select(r => r.SanadNumber));
            Assert.Equal(new[] { 0m, 2m, 3m, 1m, 1m }, rows.Select(r => r.Few));
            // The item rows add up to the invoice's 700 (400 + 300) and the settlement rows to the
            // 300 paid (200 + 100), so the balance runs 1000, 1400, 1700, 1500 and ends at 1400,
            // as in the plain ledger.
            Assert.Equal(new[] { 1000m, 400m, 300m, 0m, 0m }, rows.Select(r => r.Bed));
            Assert.Equal(new[] { 0m, 0m, 0m, 200m, 100m }, rows.Select(r => r.Bes));
            Assert.Equal(new[] { 1000m, 1400m, 1700m, 1500m, 1400m }, rows.Select(r => r.Mandeh));
            Assert.Equal("فروش", rows[1].TextInvoiceTitle);
        }

        [Fact]
        public void FindReportDafaterResult_ListsTheApprovedLinesThatTheCriteriaSelects_AndTheirSums()
        {
            // The criteria is appended after the query's own conditions, which is why it begins
            // with AND and qualifies the column with dbo.SanadDetail.
            var lines = _service.FindReportDafaterResult(" AND (dbo.SanadDetail.Col_Code = '103')");
            Assert.Equal(new[] { "1", "2", "3/1", "5" }, lines.Select(l => l.SanadNumber));
            // Here SanadDate is a DateTime, while the customer ledger rows above carry it as
            // Shamsi text.
            Assert.Equal(new DateTime(2026, 3, 12), lines[2].SanadDate);
            Assert.Equal(new[] { 1000m, 700m, 0m, 500m }, lines.Select(l => l.Bed));
            Assert.Equal(300m, lines[2].Bes);

            var sums = _service.GetReportDafaterResultManghool(" AND (dbo.SanadDetail.Col_Code = '103')");
            Assert.Equal(2200m, sums.SumBed);
            Assert.Equal(300m, sums.SumBes);
            // A criteria that matches no line gives sums of zero, not nulls or an error.
            var none = _service.GetReportDafaterResultManghool(" AND (dbo.SanadDetail.Col_Code = '999')");
            Assert.Equal(0m, none.SumBed);
            Assert.Equal(0m, none.SumBes);

            // An unknown column reaches the caller as a SqlException from both methods, instead of
            // an empty result.
            Assert.ThrowsAny<SqlException>(() => _service.FindReportDafaterResult(" AND (NoSuchColumn = 1)"));
            Assert.ThrowsAny<SqlException>(() => _service.GetReportDafaterResultManghool(" AND (NoSuchColumn = 1)"));
        }

        [Fact]
        public void DateOfFirstDaemiSanad_ReadsThePermanentDocumentsDate()
        {
            // its query orders the permanent documents (End_Save = 1) newest first
            Assert.Equal(new DateTime(2026, 3, 10), _service.DateOfFirstDaemiSanad());
        }
    }
}
