/*
 * Checks the invoice, speed invoice, cash-desk and production methods of Service1, along with
 * InvoiceDA's last purchase price, against the shared test database. The helpers write rows
 * straight through DatabaseFixture.Scalar. Insert returns the new identity, and SpeedInvoice
 * builds an invoice for customer 1 with one item of product 4 from warehouse 1. The delete tests
 * create their own invoices, run the method and then count rows by the new ids, while the other
 * tests compare results with figures from Data.sql. Rows added here stay in the database for the
 * collection's tests that run later.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace BridaRel.Tests
{
    // The sales jobs: invoices, speed invoices, cash-desk totals, temporary invoices, production from the day's sales.
    [Collection("Database")]
    public class SalesJobTests
    {
        private readonly Service1 _service = new Service1();

        /// <summary>
        /// Runs the statement and SCOPE_IDENTITY in one batch on one connection, so the id is the
        /// one this insert made. SCOPE_IDENTITY returns a numeric value, hence Convert.ToInt32.
        /// </summary>
        private static int Insert(string sql)
        {
            return Convert.ToInt32(DatabaseFixture.Scalar(sql + "; SELECT SCOPE_IDENTITY()"));
        }

        /// <summary>
        /// The table and condition are pasted into the SQL text as given.
        /// </summary>
        private static int Count(string table, string where)
        {
            return Convert.ToInt32(DatabaseFixture.Scalar("SELECT COUNT(*) FROM " + table + " WHERE " + where));
        }

        /// <summary>
        /// The delete tests name statusId 2 temporary and 1 approved, and type C their pocket PC
        /// invoices. StartDate is written as Gregorian text.
        /// </summary>
        private static int SpeedInvoice(int userId, string type, int statusId, string date)
        {
            int id = Insert("INSERT INTO SpeedInvoice (CustomerId, UserId, InvoiceType, StatusId, StartDate, SubTotalPrice) VALUES (1, "
                + userId + ", N'" + type + "', " + statusId + ", '" + date + "', 1000)");
            Insert("INSERT INTO SpeedInvoiceItem (SpeedInvoiceId, AnbarId, ProductId, Few, Price) VALUES (" + id + ", 1, 4, 1, 1000)");
            return id;
        }

        [Fact]
        public void GetInvoiceItemList_GroupsTheSaleLines_AndGetForoshResultTotalsThem()
        {
            var items = _service.GetInvoiceItemList(" WHERE dbo.Invoice.InvoiceType = 'F'");
            Assert.Equal(new[] { "Pizza", "Tea", "Tea" }, items.Select(i => i.ProductName));
            // Pizza's three units sum to 600. Tea comes back in two groups, one of them the
            // discounted line at 100.5.
            Assert.Equal(3m, items[0].SumFew);
            Assert.Equal(600m, items[0].SumPrice);
            Assert.Equal("Main store", items[0].AnbarName);
            Assert.Equal("Food", items[0].ProductMainGroupName);
            var discounted = items.Single(i => i.Price == 100.5m);
            // 3 × 100.5 = 301.5 before the line discount of 30. The total then adds the two
            // further amounts, 9 and 3, to give 283.5.
            Assert.Equal(301.5m, discounted.SumPrice);
            Assert.Equal(30m, discounted.DiscountValue);
            Assert.Equal(301.5m - 30m + 9m + 3m, discounted.TotalPrice);

            var result = _service.GetForoshResult(" WHERE dbo.Invoice.InvoiceType = 'F'").Single();
            // The TotalSumFew of 9 is three units in each of the three groups.
            Assert.Equal(9m, result.TotalSumFew);
            // SumTotalPrice adds each group's TotalPrice, and 283.5 is the discounted group's
            // total from above.
            Assert.Equal(600m + 300m + 283.5m, result.SumTotalPrice);
            Assert.Equal(1202m, result.SumNakhalesTotalPrice);
            // SumTakhfifSatri equals the discounted group's discount of 30.
            Assert.Equal(30m, result.SumTakhfifSatri);
        }

        [Fact]
        public void SpeedInvoices_ListWithCustomerAndUser_AndTheirItems_RoundedAsConvertDoes()
        {
            var invoices = _service.FindAllSpeedInvoiceKolli(" WHERE dbo.SpeedInvoice.UserId = 2 AND dbo.SpeedInvoice.StatusId = 1 ORDER BY dbo.SpeedInvoice.SpeedInvoiceId");
            Assert.Equal(new[] { 1, 2, 6 }, invoices.Select(i => i.SpeedInvoiceId));
            Assert.Equal(new[] { "Ahmad Karimi", "Sara Ahmadi", "Sara Ahmadi" }, invoices.Select(i => i.FullName));
            // FindAllSpeedInvoiceKolli returns StartDate as Shamsi text.
            Assert.Equal(new[] { "1404/12/25", "1404/12/25", "1404/12/29" }, invoices.Select(i => i.StartDate));
            Assert.Equal("cashier", invoices[0].UserName);
            // Fcart is 45000 on invoice 1 and 0 on the others, matching the 45000 that
            // SumCartOfUserId expects below.
            Assert.Equal(new[] { 45000m, 0m, 0m }, invoices.Select(i => i.Fcart));

            // FindAllSpeedInvoiceKolliItems takes an invoice id rather than a criteria. Its item
            // order is not asserted, so the names are sorted.
            var items = _service.FindAllSpeedInvoiceKolliItems(1);
            Assert.Equal(new[] { "Pizza", "Tea" }, items.Select(i => i.ProductName).OrderBy(n => n));
            Assert.Equal(240000m, items.Single(i => i.ProductCode == "P1").SubTotalPrice);

            // FindAllSpeedInvoiceJozeeItems groups the invoice's lines into one row for invoice 6,
            // with 2.5 units.
            var grouped = _service.FindAllSpeedInvoiceJozeeItems(" WHERE dbo.SpeedInvoice.SpeedInvoiceId = 6").Single();
            Assert.Equal(2.5m, grouped.Few);
            // The sub total of 2498, less 250, plus 100 and 20, gives a TotalPrice of 2368.
            Assert.Equal(2498m, grouped.SubTotalPrice);
            Assert.Equal(2498m - 250m + 100m + 20m, grouped.TotalPrice);
        }

        [Fact]
        public void FindTaeedSeparateByDate_CountsPerDayAndUser_AndFindFewMovaghatCountsTemporaryOnes()
        {
            // One row per day and user for type R, ordered by day and then by user. User 2 has
            // four invoices on the first day and one on the later day.
            var days = _service.FindTaeedSeparateByDate("R");
            Assert.Equal(new[] { 1, 2, 2 }, days.Select(d => d.UserId));
            Assert.Equal(new[] { 1, 4, 1 }, days.Select(d => d.FewSpeedInvoice));
            Assert.Equal(new[] { new DateTime(2026, 3, 16), new DateTime(2026, 3, 16), new DateTime(2026, 3, 20) }, days.Select(d => d.StartDate));
            Assert.Equal("admin", days[0].UserName);
            // FindFewMovaghatSeparateByDate takes a Shamsi date with slashes. It finds one invoice
            // for user 2 on the first day and none on the later one.
            Assert.Equal(1, _service.FindFewMovaghatSeparateByDate("R", 2, "1404/12/25"));
            Assert.Equal(0, _service.FindFewMovaghatSeparateByDate("R", 2, "1404/12/29"));
        }

        [Fact]
        public void CashDeskTotals_SumAUsersApprovedInvoicesOfTheTypeBetweenTheDates()
        {
            // The cash-desk sums take Gregorian dates with hyphens, and both ends are inclusive.
            // Widening the range to the later day adds invoice 6's 2498, giving 392498.
            Assert.Equal(390000m, _service.SumSubTotalPriceOfUserId(2, "R", "2026-03-16", "2026-03-16"));
            Assert.Equal(392498m, _service.SumSubTotalPriceOfUserId(2, "R", "2026-03-16", "2026-03-20"));
            Assert.Equal(10000m, _service.SumChargeOfUserId(2, "R", "2026-03-16", "2026-03-16"));
            Assert.Equal(7000m, _service.SumKosoratOfUserId(2, "R", "2026-03-16", "2026-03-16"));
            Assert.Equal(500m, _service.SumGerdShodehOfUserId(2, "R", "2026-03-16", "2026-03-16"));
            Assert.Equal(15000m, _service.SumNaghdBarghashtiOfUserId(2, "R", "2026-03-16", "2026-03-16"));
            Assert.Equal(200000m, _service.SumNaghdOfUserId(2, "R", "2026-03-16", "2026-03-16"));
            Assert.Equal(118000m, _service.SumNesiehOfUserId(2, "R", "2026-03-16", "2026-03-16"));
            Assert.Equal(20000m, _service.SumBonOfUserId(2, "R", "2026-03-16", "2026-03-16"));
            Assert.Equal(45000m, _service.SumCartOfUserId(2, "R", "2026-03-16", "2026-03-16"));
            // A user without such invoices gives 0, not null.
            Assert.Equal(0m, _service.SumNaghdOfUserId(3, "R", "2026-03-16", "2026-03-16"));
        }

        [Fact]
        public void ACriteriaThatNamesNoColumn_FailsTheSalesLists_InsteadOfAnsweringAnEmptyList()
        {
            Assert.ThrowsAny<SqlException>(() => _service.GetInvoiceItemList(" WHERE (NoSuchColumn = 1)"));
            Assert.ThrowsAny<SqlException>(() => _service.GetForoshResult(" WHERE (NoSuchColumn = 1)"));
            Assert.ThrowsAny<SqlException>(() => _service.FindAllSpeedInvoiceKolli(" WHERE (NoSuchColumn = 1)"));
            Assert.ThrowsAny<SqlException>(() => _service.FindAllSpeedInvoiceJozeeItems(" WHERE (NoSuchColumn = 1)"));
            // This method's criteria goes after the query's own conditions, so it starts with AND.
            Assert.ThrowsAny<SqlException>(() => _service.FindVasetehOuterTasviehCount(" AND (NoSuchColumn = 1)"));
        }

        [Fact]
        public void FindVasetehOuterTasviehCount_CountsOuterOrdersOnCreditWithACourier()
        {
            // An empty criteria counts both matching invoices, and narrowing to invoice 6 leaves
            // one.
            Assert.Equal(2, _service.FindVasetehOuterTasviehCount(""));
            Assert.Equal(1, _service.FindVasetehOuterTasviehCount(" AND (dbo.SpeedInvoice.SpeedInvoiceId = 6)"));
        }

        [Fact]
        public void DeleteOfSpeedMovaghatByUserId_RemovesTheUsersTemporaryInvoicesOfThatDay_AndTheUsersPocketPcInvoices_WithTheirRows()
        {
            // This temporary invoice also gets a SpeedInvoiceAdjustment row and a
            // SpeedInvoiceVaseteh row, so the delete is checked on those tables too.
            int temporary = SpeedInvoice(3, "D", 2, "2026-03-18");
            Insert("INSERT INTO SpeedInvoiceAdjustment (SpeedInvoiceId, Amount) VALUES (" + temporary + ", 10)");
            Insert("INSERT INTO SpeedInvoiceVaseteh (SpeedInvoiceId, VasetehId) VALUES (" + temporary + ", 3)");
            // The next invoices differ from the first in type, status, day or user, and the
            // asserts show which of them the delete keeps.
            int pocket = SpeedInvoice(3, "C", 2, "2026-03-18");
            int approved = SpeedInvoice(3, "D", 1, "2026-03-18");
            int otherDay = SpeedInvoice(3, "D", 2, "2026-03-19");
            int othersPocket = SpeedInvoice(1, "C", 1, "2026-03-18");
            int approvedPocket = SpeedInvoice(3, "C", 1, "2026-03-19");
            Insert("INSERT INTO SpeedInvoiceAdjustment (SpeedInvoiceId, Amount) VALUES (" + approvedPocket + ", 10)");

            _service.DeleteOfSpeedMovaghatByUserId(3, "D", "2026-03-18");

            // User 3's pocket PC invoices go with their items whatever their status or day. Type D
            // invoices go only when they are temporary and of the given day.
            foreach (int gone in new[] { temporary, pocket, approvedPocket })
            {
                Assert.Equal(0, Count("SpeedInvoice", "SpeedInvoiceId = " + gone));
                Assert.Equal(0, Count("SpeedInvoiceItem", "SpeedInvoiceId = " + gone));
            }
            Assert.Equal(0, Count("SpeedInvoiceAdjustment", "SpeedInvoiceId = " + temporary));
            Assert.Equal(0, Count("SpeedInvoiceVaseteh", "SpeedInvoiceId = " + temporary));
            // The approved D invoice and the temporary D invoice of another day are both kept.
            Assert.Equal(2, Count("SpeedInvoice", "SpeedInvoiceId IN (" + approved + ", " + otherDay + ")"));
            // The approved pocket invoice's adjustment row goes with it.
            Assert.Equal(0, Count("SpeedInvoiceAdjustment", "SpeedInvoiceId = " + approvedPocket));
            // Another user's pocket PC invoice is kept, along with its item.
            Assert.Equal(1, Count("SpeedInvoice", "SpeedInvoiceId = " + othersPocket));
            Assert.Equal(1, Count("SpeedInvoiceItem", "SpeedInvoiceId = " + othersPocket));
        }

        [Fact]
        public void DeleteOfSpeedMovaghatOfPocketPcByUserId_RemovesTheUsersTemporaryPocketPcInvoicesWithTheirItems()
        {
            int pocket = SpeedInvoice(3, "C", 2, "2026-03-18");
            int temporary = SpeedInvoice(3, "D", 2, "2026-03-18");

            // This method takes only the user id. It removes the user's temporary pocket PC
            // invoice but keeps the temporary D invoice of the same day.
            _service.DeleteOfSpeedMovaghatOfPocketPcByUserId(3);

            Assert.Equal(0, Count("SpeedInvoice", "SpeedInvoiceId = " + pocket));
            Assert.Equal(0, Count("SpeedInvoiceItem", "SpeedInvoiceId = " + pocket));
            Assert.Equal(1, Count("SpeedInvoice", "SpeedInvoiceId = " + temporary));
            Assert.Equal(1, Count("SpeedInvoiceItem", "SpeedInvoiceId = " + temporary));
        }

        [Fact]
        public void RetLastPurchasePriceForInvoice_TakesTheLastPurchaseUpToTheDay_OnAServerInAnyCulture()
        {
            // Adds one type K purchase of product 3 into warehouse 2 before the asked day at
            // 18000, and one after it at 25000. The expected 18000 shows that the later purchase
            // is left out.
            foreach (string day in new[] { "2026-03-04", "2026-03-20" })
            {
                int invoice = Insert("INSERT INTO Invoice (InvoiceType, InvoiceNumber, InvoiceDate, TimeUser, CustomerId, SanadId, StatusId) VALUES (N'K', 9002, '" + day + "', N'08:00', 2, 1, 1)");
                Insert("INSERT INTO InvoiceItem (InvoiceId, AnbarId, ProductId, UOMId, Few, FewInUOM, Price) VALUES (" + invoice + ", 2, 3, 3, 1, 1, " + (day == "2026-03-04" ? 18000 : 25000) + ")");
            }
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // en-US uses the Gregorian calendar, so the price must come out the same when the
            // thread's culture is not Persian.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                // 1404/12/14 is 5 March 2026
                Assert.Equal(18000m, new DA.InvoiceDA().RetLastPurchasePriceForInvoice(3, "1404/12/14"));
            }
            finally
            {
                // Restored in finally so that a failing assert does not leave en-US on the thread
                // for later tests.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AutoRestTolid_ProducesTheDaysSoldProductsThatHaveAFormula()
        {
            // The arguments are user 2, type R and a Gregorian day.
            _service.AutoRestTolid(2, "R", "2026-03-16");

            // the cashier's approved, saved 'R' sales of 2026-03-16: 2 + 1 pizzas; tea has only a 'J' formula
            Assert.Equal(1, Count("Invoice_Tolid", "InvoiceType = 'T' AND InvoiceNumber = 8"));
            Assert.Equal(0, Count("Invoice_Tolid", "ProductId = 4 AND InvoiceType = 'T'"));
            int id = Convert.ToInt32(DatabaseFixture.Scalar("SELECT Invoice_TolidId FROM Invoice_Tolid WHERE InvoiceNumber = 8"));
            // Few is the 3 pizzas. The price below works out as 450 × 50 = 22500 and 3 × 20000 =
            // 60000, then 82500 / 3 = 27500, plus 5000 gives 32500.
            Assert.Equal(3m, DatabaseFixture.Scalar("SELECT Few FROM Invoice_Tolid WHERE Invoice_TolidId = " + id));
            // (450 g cheese x 50 + 3 dough x 20000) / 3 pizzas + 5000 overhead
            Assert.Equal(32500m, DatabaseFixture.Scalar("SELECT Price FROM Invoice_Tolid WHERE Invoice_TolidId = " + id));
            Assert.Equal(new DateTime(2026, 3, 16), DatabaseFixture.Scalar("SELECT InvoiceDate FROM Invoice_Tolid WHERE Invoice_TolidId = " + id));
            // Each formula input becomes an Invoice_TolidItem row, two here: 450 of product 2, and
            // product 3 at an average purchase price of 20000.
            Assert.Equal(450m, DatabaseFixture.Scalar("SELECT Few FROM Invoice_TolidItem WHERE Invoice_TolidId = " + id + " AND ProductId = 2"));
            Assert.Equal(20000m, DatabaseFixture.Scalar("SELECT AvePurchasePrice FROM Invoice_TolidItem WHERE Invoice_TolidId = " + id + " AND ProductId = 3"));
            Assert.Equal(2, Count("Invoice_TolidItem", "Invoice_TolidId = " + id));
            // Product 2 in warehouse 2 shows 550, its FirstExist of 1000 less the 450 used, and
            // warehouse 1 holds 3 of product 1.
            Assert.Equal(550m, _service.GetExistOfProduct(2, 2));
            Assert.Equal(7m, _service.GetExistOfProduct(2, 3));
            Assert.Equal(3m, _service.GetExistOfProduct(1, 1));
            // The product's PurchasePrice is set to the production's unit price of 32500.
            Assert.Equal(32500m, DatabaseFixture.Scalar("SELECT PurchasePrice FROM Product WHERE ProductId = 1"));
        }
    }
}
