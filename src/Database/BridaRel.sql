-- The BridaRel database: the tables, views and procedures that the web service's methods reach,
-- each with the columns that the project's SQL uses. Run batch by batch (GO), as sqlcmd -i does.

CREATE TABLE dbo.Users (UserId int IDENTITY(1,1) PRIMARY KEY, UserName nvarchar(50), UserPassword nvarchar(50), SuperVisor bit, IsActive bit);
CREATE TABLE dbo.Banks (BankId int IDENTITY(1,1) PRIMARY KEY, BankName nvarchar(100));
CREATE TABLE dbo.BankAccounts (AccountId int IDENTITY(1,1) PRIMARY KEY, BankId int, CustomerId int, AccountNumber nvarchar(50),
    Col_Code nvarchar(10), Moien_Code nvarchar(10), Tafzili_Code nvarchar(10), Jari_Hasaneh bit, Description nvarchar(250),
    BranchName nvarchar(100), BranchNumber nvarchar(50), Pos_Connected bit, PosSerial nvarchar(50), IsActive bit,
    CartNumber nvarchar(50), SahebHesab nvarchar(100), Shaba nvarchar(50), HasShaba bit);
CREATE TABLE dbo.Region (RegionId int IDENTITY(1,1) PRIMARY KEY, RegionName nvarchar(100), HazinehPeik decimal(18, 0));
CREATE TABLE dbo.Customer (CustomerId int IDENTITY(1,1) PRIMARY KEY, CustomerCode nvarchar(50), FirstName nvarchar(100), LastName nvarchar(100),
    FullName nvarchar(200), AliasName nvarchar(100),
    Col_Code_Bed nvarchar(10), Moien_Code_Bed nvarchar(10), Tafzili_Code_Bed nvarchar(10),
    Col_Code_Bes nvarchar(10), Moien_Code_Bes nvarchar(10), Tafzili_Code_Bes nvarchar(10),
    Address nvarchar(250), OfficeTel nvarchar(50), OfficeMobile nvarchar(50), Description nvarchar(250), EconomicCode nvarchar(50),
    ContactDate datetime, NationCode nvarchar(50), FaxNo nvarchar(50), Email nvarchar(100), WebSite nvarchar(100),
    ConnectCustName nvarchar(100), ConnectCustTel nvarchar(50), ConnectCustMobile nvarchar(50), MohlatTasviyeh int,
    Etebar decimal(18, 0), FactOutOfEtebar bit, FirstBedBes decimal(18, 0), IsActive bit, Kharid bit, Foroosh bit, Personel bit,
    Vaseteh bit, Porsant decimal(18, 2), InBlackList bit, SellTypeId int, CodePosti nvarchar(20), Job nvarchar(100), MasirId int,
    Latitude decimal(18, 8), Longitude decimal(18, 8), RegionId int);
CREATE TABLE dbo.Groups (GroupsId int IDENTITY(1,1) PRIMARY KEY, GroupsName nvarchar(100));
CREATE TABLE dbo.Sarfasl (SarfaslId int IDENTITY(1,1) PRIMARY KEY, SarfaslCode nvarchar(20), SarfaslName nvarchar(200), Eccense_GroupId int,
    GroupsId int, Col_Code nvarchar(10), Moien_Code nvarchar(10), Tafzili_Code nvarchar(10), CanDelete bit, Mandeh decimal(18, 0),
    Description nvarchar(250), ExpenseCenterId int, myTimeStamp varbinary(8));
CREATE TABLE dbo.Sanad (SanadId int IDENTITY(1,1) PRIMARY KEY, SanadNumber1 int, SanadNumber2 int, SanadDate datetime, SanadTime nvarchar(20),
    Comment nvarchar(500), End_Save bit, SaveFromInvoice bit, SaveFromAuto bit, UserId int, StatusId int, SanadType int, VasetehId int, AtfNumber int);
CREATE TABLE dbo.SanadDetail (SanadDetailId int IDENTITY(1,1) PRIMARY KEY, SanadId int, Col_Code nvarchar(10), Moien_Code nvarchar(10),
    Tafzili_Code nvarchar(10), CommentLine nvarchar(500), Bed decimal(18, 0), Bes decimal(18, 0), TypeLine nvarchar(1), ExpenseCenterId int);
CREATE TABLE dbo.SanadIndex (SanadIndexId int IDENTITY(1,1) PRIMARY KEY, SanadId int, InvoiceId int);
CREATE TABLE dbo.Anbar (AnbarId int IDENTITY(1,1) PRIMARY KEY, AnbarName nvarchar(100), Description nvarchar(250), AnbarAddress nvarchar(250));
CREATE TABLE dbo.ProductMainGroup (ProductMainGroupId int IDENTITY(1,1) PRIMARY KEY, ProductMainGroupName nvarchar(100));
CREATE TABLE dbo.ProductSubGroup (ProductSubGroupId int IDENTITY(1,1) PRIMARY KEY, ProductMainGroupId int, ProductSubGroupName nvarchar(100));
CREATE TABLE dbo.UOM (UOMId int IDENTITY(1,1) PRIMARY KEY, UOMName nvarchar(50));
CREATE TABLE dbo.Product (ProductId int IDENTITY(1,1) PRIMARY KEY, AnbarId int, ProductSubGroupId int, UOMId int, ProductCode nvarchar(50),
    ProductName nvarchar(200), AvePurchasePrice decimal(18, 2), PurchasePrice decimal(18, 2), SalePrice decimal(18, 2), IsActive bit,
    Model nvarchar(50), P_Country nvarchar(50), Description nvarchar(250), LastSalePrice decimal(18, 2), Include_MaliatAvarez bit,
    Maliat decimal(18, 2), Avarez decimal(18, 2), PercentDiscount decimal(18, 2), PhiTamamShodehAfterMaliatAvarez decimal(18, 2),
    MasrafkonandehPrice decimal(18, 2));
CREATE TABLE dbo.ProductCodes (ProductCodeId int IDENTITY(1,1) PRIMARY KEY, ProductId int, AnbarId int, ProductCode nvarchar(50));
CREATE TABLE dbo.Pro_UOM (Pro_UOMId int IDENTITY(1,1) PRIMARY KEY, ProductId int, UOMId int, ConvertionFactor decimal(18, 4),
    SalePrice decimal(18, 2), ProductCode nvarchar(50), MasrafkonandehPrice decimal(18, 2), PercentDiscount decimal(18, 2));
CREATE TABLE dbo.Pro_SellType (Pro_SellTypeId int IDENTITY(1,1) PRIMARY KEY, ProductId int, SellTypeId int, Price decimal(18, 2));
CREATE TABLE dbo.Product_Anbar (Product_AnbarId int IDENTITY(1,1) PRIMARY KEY, ProductId int, AnbarId int, Exist decimal(18, 4), FirstExist decimal(18, 4));
CREATE TABLE dbo.Invoice (InvoiceId int IDENTITY(1,1) PRIMARY KEY, InvoiceType nchar(1), InvoiceNumber int, InvoiceDate datetime, TimeUser nvarchar(20),
    CustomerId int, SanadId int, StatusId int, TotalCharge decimal(18, 0), TotalDiscount decimal(18, 0), FNaghd decimal(18, 0),
    Fcart decimal(18, 0), FCheck decimal(18, 0), FNesieh decimal(18, 0), GerdShodeh decimal(18, 0));
CREATE TABLE dbo.InvoiceItem (InvoiceItemId int IDENTITY(1,1) PRIMARY KEY, InvoiceId int, AnbarId int, ProductId int, ProductCode nvarchar(50),
    UOMId int, Few decimal(18, 4), FewInUOM decimal(18, 4), Price decimal(18, 2), DiscountPercent decimal(18, 2), DiscountValue decimal(18, 2),
    SubTotalPrice decimal(18, 2), Maliat decimal(18, 2), Avarez decimal(18, 2));
CREATE TABLE dbo.SpeedInvoice (SpeedInvoiceId int IDENTITY(1,1) PRIMARY KEY, CustomerId int, UserId int, InvoiceType nchar(1), StatusId int,
    StartDate datetime, StartTime nvarchar(20), SubTotalPrice decimal(18, 0), TotalCharge decimal(18, 0), TotalDiscount decimal(18, 0),
    GerdShodeh decimal(18, 0), FNaghd decimal(18, 0), Fcart decimal(18, 0), FNesieh decimal(18, 0), Bon decimal(18, 0), BonBes decimal(18, 0),
    TotalPrice decimal(18, 0), Outer_Order bit, SaveFlag bit);
CREATE TABLE dbo.SpeedInvoiceItem (SpeedInvoiceItemId int IDENTITY(1,1) PRIMARY KEY, SpeedInvoiceId int, AnbarId int, ProductId int,
    ProductCode nvarchar(50), UOMId int, BaseUOMId int, FewInUOM decimal(18, 4), Few decimal(18, 4), Price decimal(18, 2),
    SubTotalPrice decimal(18, 2), DiscountPercent decimal(18, 2), DiscountValue decimal(18, 2), Maliat decimal(18, 2), Avarez decimal(18, 2),
    TotalPrice decimal(18, 2), PurchasePrice decimal(18, 2), AvePurchasePrice decimal(18, 2), Description nvarchar(250));
CREATE TABLE dbo.SpeedInvoiceVaseteh (SpeedInvoiceVasetehId int IDENTITY(1,1) PRIMARY KEY, SpeedInvoiceId int, VasetehId int);
CREATE TABLE dbo.SpeedInvoiceAdjustment (SpeedInvoiceAdjustmentId int IDENTITY(1,1) PRIMARY KEY, SpeedInvoiceId int, Amount decimal(18, 0));
CREATE TABLE dbo.RestShift (ShiftId int IDENTITY(1,1) PRIMARY KEY, ShiftName nvarchar(100));
CREATE TABLE dbo.DashboardRemoteDevices (DashboardRemoteDevicesId int IDENTITY(1,1) PRIMARY KEY, AndroidDeviceId nvarchar(100),
    TabadolKey nvarchar(100), IsActive bit);
CREATE TABLE dbo.TolidFormula (TolidFormulaId int IDENTITY(1,1) PRIMARY KEY, AnbarId int, ProductId int, ProductCode nvarchar(50), UOMId int,
    Comment nvarchar(250), UserId int, TypeLine nchar(1), myTimeStamp varbinary(8));
CREATE TABLE dbo.TolidFormulaItem (TolidFormulaItemId int IDENTITY(1,1) PRIMARY KEY, TolidFormulaId int, AnbarId int, ProductId int,
    ProductCode nvarchar(50), BaseUOMId int, UOMId int, FewInUOM decimal(18, 4), Few decimal(18, 4), Description nvarchar(250));
CREATE TABLE dbo.TolidFormula_HazinehSarfasl (TolidFormula_HazinehSarfaslId int IDENTITY(1,1) PRIMARY KEY, TolidFormulaId int,
    HazinehSarfaslId int, HazinehValue decimal(18, 2));
CREATE TABLE dbo.Invoice_Tolid (Invoice_TolidId int IDENTITY(1,1) PRIMARY KEY, AnbarId int, ProductId int, ProductCode nvarchar(50), UOMId int,
    InvoiceType nchar(1), InvoiceNumber int, InvoiceDate datetime, InvoiceTime nvarchar(20), Few decimal(18, 4), Price decimal(18, 2),
    Comment nvarchar(500), UserId int, TolidFormulaId int, SanadId int);
CREATE TABLE dbo.Invoice_TolidItem (Invoice_TolidItemId int IDENTITY(1,1) PRIMARY KEY, Invoice_TolidId int, AnbarId int, ProductId int,
    ProductCode nvarchar(50), UOMId int, BaseUOMId int, FewInUOM decimal(18, 4), Few decimal(18, 4), AvePurchasePrice decimal(18, 2),
    Description nvarchar(250));
CREATE TABLE dbo.Setup1 (Name nvarchar(100), IntegerValue int);
GO

-- Every account code that a customer uses: its debit codes and its credit codes.
CREATE VIEW dbo.ViewCustomer AS
SELECT CustomerId, Col_Code_Bed AS Col_Code, Moien_Code_Bed AS Moien_Code, Tafzili_Code_Bed AS Tafzili_Code
FROM dbo.Customer WHERE (Col_Code_Bed <> '') AND (Moien_Code_Bed <> '')
UNION
SELECT CustomerId, Col_Code_Bes AS Col_Code, Moien_Code_Bes AS Moien_Code, Tafzili_Code_Bes AS Tafzili_Code
FROM dbo.Customer WHERE (Col_Code_Bes <> '') AND (Moien_Code_Bes <> '')
GO

-- Each customer's balance over the lines of approved documents on its account codes.
CREATE VIEW dbo.CustomerMandeh AS
SELECT vc.CustomerId, SUM(ISNULL(sd.Bed, 0)) AS SumBed, SUM(ISNULL(sd.Bes, 0)) AS SumBes, SUM(ISNULL(sd.Bed, 0) - ISNULL(sd.Bes, 0)) AS Mandeh
FROM dbo.SanadDetail AS sd
INNER JOIN dbo.ViewCustomer AS vc ON vc.Col_Code = sd.Col_Code AND vc.Moien_Code = sd.Moien_Code AND vc.Tafzili_Code = sd.Tafzili_Code
INNER JOIN dbo.Sanad ON sd.SanadId = dbo.Sanad.SanadId
WHERE (dbo.Sanad.StatusId = 1)
GROUP BY vc.CustomerId
GO

CREATE PROCEDURE dbo.RETURN_MAX_InvoiceTolidNumber @InvoiceType nchar(1)
AS
BEGIN
    SELECT MAX(InvoiceNumber) + 1 FROM dbo.Invoice_Tolid WHERE InvoiceType = @InvoiceType;
END
GO

CREATE PROCEDURE dbo.InsertToInvoice_Tolid @AnbarId int, @ProductId int, @ProductCode nvarchar(50), @UOMId int, @InvoiceType nchar(1),
    @InvoiceNumber int, @InvoiceDate datetime, @InvoiceTime nvarchar(20), @Few decimal(18, 4), @Price decimal(18, 2), @Comment nvarchar(500),
    @UserId int, @TolidFormulaId int
AS
BEGIN
    INSERT INTO dbo.Invoice_Tolid (AnbarId, ProductId, ProductCode, UOMId, InvoiceType, InvoiceNumber, InvoiceDate, InvoiceTime, Few, Price, Comment, UserId, TolidFormulaId)
    VALUES (@AnbarId, @ProductId, @ProductCode, @UOMId, @InvoiceType, @InvoiceNumber, @InvoiceDate, @InvoiceTime, @Few, @Price, @Comment, @UserId, @TolidFormulaId);
    SELECT SCOPE_IDENTITY();
END
GO

CREATE PROCEDURE dbo.InsertToInvoice_TolidItem @Invoice_TolidId int, @AnbarId int, @ProductId int, @ProductCode nvarchar(50), @UOMId int,
    @BaseUOMId int, @FewInUOM decimal(18, 4), @Few decimal(18, 4), @AvePurchasePrice decimal(18, 2), @Description nvarchar(250)
AS
BEGIN
    INSERT INTO dbo.Invoice_TolidItem (Invoice_TolidId, AnbarId, ProductId, ProductCode, UOMId, BaseUOMId, FewInUOM, Few, AvePurchasePrice, Description)
    VALUES (@Invoice_TolidId, @AnbarId, @ProductId, @ProductCode, @UOMId, @BaseUOMId, @FewInUOM, @Few, @AvePurchasePrice, @Description);
END
GO

CREATE PROCEDURE dbo.usp_Inv_TolidFormula_HazinehSarfasl_GetByTolidFormulaId @TolidFormulaId int
AS
BEGIN
    SELECT TolidFormula_HazinehSarfaslId, TolidFormulaId, HazinehSarfaslId, HazinehValue
    FROM dbo.TolidFormula_HazinehSarfasl WHERE TolidFormulaId = @TolidFormulaId;
END
GO
