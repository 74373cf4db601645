/*
 * Checks the list and lookup methods of Service1 against the shared test database. Most of these
 * methods take a criteria fragment that is added to their own query, and the tests show its form
 * for each method. FindAllUsers, FindAllAnbar, FindAllShift and the product and account lists take
 * text that starts with WHERE or ORDER BY, while FindAllCustomer's starts with AND, so its query
 * already holds a WHERE. Row order is fixed either by ORDER BY in the criteria or by OrderBy in
 * the test before comparing.
 */
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace BridaRel.Tests
{
    // The list jobs: users, banks, customers, warehouses, products, stock, devices, chart of accounts, shifts.
    [Collection("Database")]
    public class ListJobTests
    {
        private readonly Service1 _service = new Service1();

        [Fact]
        public void FindAllUsers_ReadsTheUsersThatTheCriteriaSelects()
        {
            // The criteria both filters and orders, so the two active users come back by id.
            var users = _service.FindAllUsers(" WHERE IsActive = 1 ORDER BY UserId");
            Assert.Equal(new[] { "admin", "cashier" }, users.Select(u => u.UserName));
            Assert.Equal(1, users[0].UserId);
            Assert.Equal("111", users[0].UserPassword);
            Assert.True(users[0].SuperVisor);
            Assert.False(users[1].SuperVisor);
            Assert.True(users[1].IsActive);
        }

        [Fact]
        public void FindAllBanks_AndBankAccounts_ReadEveryRow_NullsAsEmptyAndFalse()
        {
            // FindAllBanks takes no criteria and its order is not asserted, so the test sorts by
            // BankId before comparing.
            Assert.Equal(new[] { "ملت", "ملی" }, _service.FindAllBanks().OrderBy(b => b.BankId).Select(b => b.BankName));
            var accounts = _service.FindAllBankAccounts().OrderBy(a => a.AccountId).ToList();
            Assert.Equal(2, accounts.Count);
            Assert.Equal("1234-56", accounts[0].AccountNumber);
            Assert.Equal("IR120000", accounts[0].Shaba);
            Assert.True(accounts[0].IsActive);
            Assert.True(accounts[0].HasShaba);
            // The second account's missing values come back as empty strings and false rather than
            // null.
            Assert.Equal("", accounts[1].AccountNumber);
            Assert.Equal("", accounts[1].Shaba);
            Assert.False(accounts[1].IsActive);
            Assert.False(accounts[1].HasShaba);
            // GetById on the data-access class is checked directly, for the POS serial that the
            // list above leaves unchecked.
            Assert.Equal("POS-9", new DA.BankAccountsDA().GetById(1).PosSerial);
        }

        [Fact]
        public void FindAllCustomer_CarriesEachCustomersBalance_ZeroWithoutDocuments()
        {
            var customers = _service.FindAllCustomer(" AND (dbo.Customer.CustomerCode <> N'C2') ORDER BY dbo.Customer.CustomerId");
            Assert.Equal(new[] { "Ahmad Karimi", "Reza Peyk" }, customers.Select(c => c.FullName));
            // The balance is the total of the customer's document lines, 1000 + 700 - 300 = 1400,
            // which is the same closing figure the ledger tests reach. A customer without lines
            // gets 0.
            Assert.Equal(1000m + 700m - 300m, customers[0].Mandeh);
            Assert.Equal(0m, customers[1].Mandeh);
            Assert.Equal("103", customers[0].Col_Code_Bed);
            Assert.Equal(5000000m, customers[0].Etebar);
            Assert.True(customers[1].Vaseteh);
        }

        [Fact]
        public void FindAllAnbar_ReadsTheWarehouses()
        {
            var anbars = _service.FindAllAnbar(" ORDER BY AnbarId");
            Assert.Equal(new[] { "Main store", "Kitchen" }, anbars.Select(a => a.AnbarName));
            Assert.Equal("Street 1", anbars[0].AnbarAddress);
            // The kitchen's empty Description comes back as an empty string.
            Assert.Equal("", anbars[1].Description);
        }

        [Fact]
        public void ProductCatalogue_ListsProductsGroupsUnitsPricesAndCodes()
        {
            // The product query joins Product_Anbar, so the criteria qualifies its columns with
            // their table and can filter by warehouse.
            var products = _service.FindAllProduct(" WHERE dbo.Product.IsActive = 1 AND dbo.Product_Anbar.AnbarId = 1 ORDER BY dbo.Product.ProductId");
            Assert.Equal(new[] { "Pizza", "Tea" }, products.Select(p => p.ProductName));
            Assert.Equal(120000m, products[0].SalePrice);
            Assert.Equal(9m, products[0].Maliat);
            Assert.True(products[0].Include_MaliatAvarez);
            Assert.Equal(new[] { "Drinks", "Food" }, _service.FindAllProductMainGroup(" ORDER BY ProductMainGroupId").Select(g => g.ProductMainGroupName));
            Assert.Equal(new[] { "Pizza", "Raw" }, _service.FindAllProductSubGroup(" WHERE ProductMainGroupId = 2 ORDER BY ProductSubGroupId").Select(g => g.ProductSubGroupName));
            var subMain = _service.FindAllSubMain();
            // FindAllSubMain joins each subgroup's main group name and its own name with " - ",
            // giving one row per subgroup with ids 1 to 3.
            Assert.Equal(new[] { "Drinks - Hot", "Food - Pizza", "Food - Raw" }, subMain.Select(s => s.MainSub));
            Assert.Equal(new[] { 1, 2, 3 }, subMain.Select(s => s.ProductSubGroupId));
            Assert.Equal(new[] { "Piece", "Kilogram", "Gram" }, _service.FindAllUOM().OrderBy(u => u.UOMId).Select(u => u.UOMName));
            var proUom = _service.FindAllPro_UOM().OrderBy(p => p.Pro_UOMId).ToList();
            // Pro_UOM rows ordered by id carry conversion factors of 1 and 1000.
            Assert.Equal(new[] { 1m, 1000m }, proUom.Select(p => p.ConvertionFactor));
            Assert.Equal(130000m, proUom[0].MasrafkonandehPrice);
            // Product 1 has one price per sell type, 120000 and 110000, and the first equals its
            // SalePrice.
            Assert.Equal(new[] { 120000m, 110000m }, _service.FindAllPro_SellType(" WHERE ProductId = 1 ORDER BY SellTypeId").Select(p => p.Price));
            Assert.Equal(new[] { "T1", "T1-B" }, _service.FindAllProductCodes(" WHERE ProductId = 4 ORDER BY ProductCodeId").Select(c => c.ProductCode));
        }

        [Fact]
        public void Stock_ListsAWarehousesRows_AndGivesAProductsQuantity_ZeroWhereItHasNone()
        {
            // Warehouse 2 holds products 2 and 3. Product 2's FirstExist of 1000 is the figure
            // from which the production test expects 550 after 450 is used.
            var rows = _service.FindAllProduct_Anbar(" WHERE dbo.Product_Anbar.AnbarId = 2 ORDER BY dbo.Product_Anbar.ProductId");
            Assert.Equal(new[] { 2, 3 }, rows.Select(r => r.ProductId));
            Assert.Equal(1000m, rows[0].FirstExist);
            // GetExistOfProduct takes the warehouse id first and the product id second. Product 4
            // has 50.5 in warehouse 1 and no row in warehouse 2, which gives 0.
            Assert.Equal(50.5m, _service.GetExistOfProduct(1, 4));
            Assert.Equal(0m, _service.GetExistOfProduct(2, 4));
        }

        [Fact]
        public void GetDashboardRemoteDevice_GivesARegisteredDevicesKey_AndNoDeviceForAnUnknownOne()
        {
            var device = _service.GetDashboardRemoteDevice("android-2");
            Assert.Equal("key-2", device.TabadolKey);
            Assert.False(device.IsActive);
            Assert.True(_service.GetDashboardRemoteDevice("android-1").IsActive);
            // no row to read: the reader throws and its catch hands back no device
            Assert.Null(_service.GetDashboardRemoteDevice("android-9"));
        }

        [Fact]
        public void ChartOfAccounts_ListsAccounts_AndExpandsGroupsToTheirLastLevel()
        {
            var accounts = _service.FindAllSarfasl(" WHERE Col_Code = '101' ORDER BY SarfaslCode");
            // Codes sort as text, so each longer code falls under its shorter parent. For example,
            // 10100010001 sorts before 1010002 because the two first differ at the seventh digit,
            // 1 against 2.
            Assert.Equal(new[] { "101", "1010001", "10100010001", "10100010002", "1010002" }, accounts.Select(a => a.SarfaslCode));
            // The account with code 10100010001 has a Mandeh of 200.
            Assert.Equal(200m, accounts[2].Mandeh);
            // the debtors and the cash accounts (not sales), each replaced by its moien accounts and those by their tafzili accounts
            var real = _service.FindRealSarfaslIdName(" WHERE (dbo.Sarfasl.Moien_Code = '') AND (dbo.Groups.GroupsId = 1)");
            // The criteria picks group 1's rows with an empty Moien_Code, but the result holds
            // only the last-level accounts, with ids 3, 4, 5, 8 and 9.
            Assert.Equal(new[] { "Desk one", "Desk two", "Petty cash", "Ahmad Karimi", "Sara Ahmadi" }, real.Select(a => a.SarfaslName));
            Assert.Equal(new[] { 3, 4, 5, 8, 9 }, real.Select(a => a.SarfaslId));
        }

        [Fact]
        public void FindAllShift_ReadsTheShifts()
        {
            Assert.Equal(new[] { "Evening" }, _service.FindAllShift(" WHERE ShiftId = 2").Select(s => s.ShiftName));
            // An empty criteria adds nothing to the query, and both shifts come back.
            Assert.Equal(2, _service.FindAllShift("").Count);
        }

        [Fact]
        public void ACriteriaThatNamesNoColumn_FailsTheListJobs_InsteadOfAnsweringAnEmptyList()
        {
            // A condition on an unknown column must reach the caller as a SqlException. A method
            // that caught the error and returned an empty list would fail here.
            string criteria = " WHERE (NoSuchColumn = 1)";
            Assert.ThrowsAny<SqlException>(() => _service.FindAllUsers(criteria));
            Assert.ThrowsAny<SqlException>(() => _service.FindAllCustomer(criteria));
            Assert.ThrowsAny<SqlException>(() => _service.FindAllAnbar(criteria));
            Assert.ThrowsAny<SqlException>(() => _service.FindAllProduct(criteria));
            Assert.ThrowsAny<SqlException>(() => _service.FindAllProductMainGroup(criteria));
            Assert.ThrowsAny<SqlException>(() => _service.FindAllProductSubGroup(criteria));
            Assert.ThrowsAny<SqlException>(() => _service.FindAllPro_SellType(criteria));
            Assert.ThrowsAny<SqlException>(() => _service.FindAllProductCodes(criteria));
            Assert.ThrowsAny<SqlException>(() => _service.FindAllProduct_Anbar(criteria));
            Assert.ThrowsAny<SqlException>(() => _service.FindAllSarfasl(criteria));
            Assert.ThrowsAny<SqlException>(() => _service.FindRealSarfaslIdName(criteria));
            Assert.ThrowsAny<SqlException>(() => _service.FindAllShift(criteria));
        }
    }
}
