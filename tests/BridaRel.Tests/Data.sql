-- The tests' rows, run after src/Database/BridaRel.sql. Identity keys count from 1 in the order of the rows.
INSERT INTO Users (UserName, UserPassword, SuperVisor, IsActive) VALUES (N'admin', N'111', 1, 1);
INSERT INTO Users (UserName, UserPassword, SuperVisor, IsActive) VALUES (N'cashier', N'222', 0, 1);
INSERT INTO Users (UserName, UserPassword, SuperVisor, IsActive) VALUES (N'former', N'333', 0, 0);

INSERT INTO Banks (BankName) VALUES (N'ملت');
INSERT INTO Banks (BankName) VALUES (N'ملی');
INSERT INTO BankAccounts (BankId, CustomerId, AccountNumber, Col_Code, Moien_Code, Tafzili_Code, Jari_Hasaneh, Description, BranchName, BranchNumber,
    Pos_Connected, PosSerial, IsActive, CartNumber, SahebHesab, Shaba, HasShaba)
    VALUES (1, 0, N'1234-56', N'102', N'0001', N'0001', 1, N'حساب جاری', N'مرکزی', N'101', 1, N'POS-9', 1, N'6104-3377', N'شرکت', N'IR120000', 1);
INSERT INTO BankAccounts (BankId, CustomerId, BranchName, BranchNumber, Jari_Hasaneh, Pos_Connected) VALUES (2, 0, N'بازار', N'202', 0, 0);

INSERT INTO Region (RegionName, HazinehPeik) VALUES (N'شمال', 30000);
INSERT INTO Customer (CustomerCode, FirstName, LastName, FullName, Col_Code_Bed, Moien_Code_Bed, Tafzili_Code_Bed, Col_Code_Bes, Moien_Code_Bes, Tafzili_Code_Bes,
    ContactDate, MohlatTasviyeh, Etebar, FactOutOfEtebar, FirstBedBes, IsActive, Kharid, Foroosh, Personel, Vaseteh, Porsant, InBlackList, SellTypeId, RegionId)
    VALUES (N'C1', N'Ahmad', N'Karimi', N'Ahmad Karimi', N'103', N'0001', N'0001', N'103', N'0001', N'0001', '2026-01-05', 30, 5000000, 0, 0, 1, 0, 1, 0, 0, 0, 0, 1, 1);
INSERT INTO Customer (CustomerCode, FirstName, LastName, FullName, Col_Code_Bed, Moien_Code_Bed, Tafzili_Code_Bed, Col_Code_Bes, Moien_Code_Bes, Tafzili_Code_Bes,
    ContactDate, MohlatTasviyeh, Etebar, FactOutOfEtebar, FirstBedBes, IsActive, Kharid, Foroosh, Personel, Vaseteh, Porsant, InBlackList, SellTypeId, RegionId)
    VALUES (N'C2', N'Sara', N'Ahmadi', N'Sara Ahmadi', N'103', N'0001', N'0002', N'201', N'0001', N'0002', '2026-01-06', 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 1, 1);
INSERT INTO Customer (CustomerCode, FirstName, LastName, FullName, Col_Code_Bed, Moien_Code_Bed, Tafzili_Code_Bed, Col_Code_Bes, Moien_Code_Bes, Tafzili_Code_Bes,
    ContactDate, MohlatTasviyeh, Etebar, FactOutOfEtebar, FirstBedBes, IsActive, Kharid, Foroosh, Personel, Vaseteh, Porsant, InBlackList, SellTypeId, RegionId)
    VALUES (N'C3', N'Reza', N'Peyk', N'Reza Peyk', N'', N'', N'', N'', N'', N'', '2026-01-07', 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 1, 1);

INSERT INTO Groups (GroupsName) VALUES (N'دارایی');
INSERT INTO Groups (GroupsName) VALUES (N'درآمد');
INSERT INTO Sarfasl (SarfaslCode, SarfaslName, GroupsId, Col_Code, Moien_Code, Tafzili_Code, Mandeh) VALUES (N'101', N'Cash', 1, N'101', N'', N'', 0);
INSERT INTO Sarfasl (SarfaslCode, SarfaslName, GroupsId, Col_Code, Moien_Code, Tafzili_Code, Mandeh) VALUES (N'1010001', N'Cash desks', 1, N'101', N'0001', N'', 0);
INSERT INTO Sarfasl (SarfaslCode, SarfaslName, GroupsId, Col_Code, Moien_Code, Tafzili_Code, Mandeh) VALUES (N'10100010001', N'Desk one', 1, N'101', N'0001', N'0001', 200);
INSERT INTO Sarfasl (SarfaslCode, SarfaslName, GroupsId, Col_Code, Moien_Code, Tafzili_Code, Mandeh) VALUES (N'10100010002', N'Desk two', 1, N'101', N'0001', N'0002', 0);
INSERT INTO Sarfasl (SarfaslCode, SarfaslName, GroupsId, Col_Code, Moien_Code, Tafzili_Code, Mandeh) VALUES (N'1010002', N'Petty cash', 1, N'101', N'0002', N'', 0);
INSERT INTO Sarfasl (SarfaslCode, SarfaslName, GroupsId, Col_Code, Moien_Code, Tafzili_Code, Mandeh) VALUES (N'103', N'Debtors', 1, N'103', N'', N'', 0);
INSERT INTO Sarfasl (SarfaslCode, SarfaslName, GroupsId, Col_Code, Moien_Code, Tafzili_Code, Mandeh) VALUES (N'1030001', N'Customers', 1, N'103', N'0001', N'', 0);
INSERT INTO Sarfasl (SarfaslCode, SarfaslName, GroupsId, Col_Code, Moien_Code, Tafzili_Code, Mandeh) VALUES (N'10300010001', N'Ahmad Karimi', 1, N'103', N'0001', N'0001', 1400);
INSERT INTO Sarfasl (SarfaslCode, SarfaslName, GroupsId, Col_Code, Moien_Code, Tafzili_Code, Mandeh) VALUES (N'10300010002', N'Sara Ahmadi', 1, N'103', N'0001', N'0002', 500);
INSERT INTO Sarfasl (SarfaslCode, SarfaslName, GroupsId, Col_Code, Moien_Code, Tafzili_Code, Mandeh) VALUES (N'601', N'Sales', 2, N'601', N'', N'', 0);

-- documents: 1 opening (before the ledger's range), 2 from sale invoice 1, 3 a settlement, 4 not approved, 5 another customer's
INSERT INTO Sanad (SanadNumber1, SanadNumber2, SanadDate, SanadTime, Comment, End_Save, StatusId) VALUES (1, 0, '2026-03-01', N'09:00', N'Opening', 1, 1);
INSERT INTO Sanad (SanadNumber1, SanadNumber2, SanadDate, SanadTime, Comment, End_Save, StatusId) VALUES (2, 0, '2026-03-10', N'10:00', N'Sale 5001', 1, 1);
INSERT INTO Sanad (SanadNumber1, SanadNumber2, SanadDate, SanadTime, Comment, End_Save, StatusId) VALUES (3, 1, '2026-03-12', N'11:00', N'Settlement', 0, 1);
INSERT INTO Sanad (SanadNumber1, SanadNumber2, SanadDate, SanadTime, Comment, End_Save, StatusId) VALUES (4, 0, '2026-03-11', N'12:00', N'Draft', 0, 2);
INSERT INTO Sanad (SanadNumber1, SanadNumber2, SanadDate, SanadTime, Comment, End_Save, StatusId) VALUES (5, 0, '2026-03-13', N'13:00', N'Sara', 0, 1);
INSERT INTO SanadDetail (SanadId, Col_Code, Moien_Code, Tafzili_Code, CommentLine, Bed, Bes, TypeLine) VALUES (1, N'103', N'0001', N'0001', N'Opening balance', 1000, 0, N'');
INSERT INTO SanadDetail (SanadId, Col_Code, Moien_Code, Tafzili_Code, CommentLine, Bed, Bes, TypeLine) VALUES (2, N'103', N'0001', N'0001', N'Invoice 5001', 700, 0, N'F');
INSERT INTO SanadDetail (SanadId, Col_Code, Moien_Code, Tafzili_Code, CommentLine, Bed, Bes, TypeLine) VALUES (2, N'601', N'', N'', N'Invoice 5001', 0, 700, N'F');
INSERT INTO SanadDetail (SanadId, Col_Code, Moien_Code, Tafzili_Code, CommentLine, Bed, Bes, TypeLine) VALUES (3, N'103', N'0001', N'0001', N'Paid', 0, 300, N'S');
INSERT INTO SanadDetail (SanadId, Col_Code, Moien_Code, Tafzili_Code, CommentLine, Bed, Bes, TypeLine) VALUES (3, N'101', N'0001', N'0001', N'Cash', 200, 0, N'Z');
INSERT INTO SanadDetail (SanadId, Col_Code, Moien_Code, Tafzili_Code, CommentLine, Bed, Bes, TypeLine) VALUES (3, N'104', N'0001', N'', N'Cheque', 100, 0, N'Z');
INSERT INTO SanadDetail (SanadId, Col_Code, Moien_Code, Tafzili_Code, CommentLine, Bed, Bes, TypeLine) VALUES (4, N'103', N'0001', N'0001', N'Draft line', 9999, 0, N'');
INSERT INTO SanadDetail (SanadId, Col_Code, Moien_Code, Tafzili_Code, CommentLine, Bed, Bes, TypeLine) VALUES (5, N'103', N'0001', N'0002', N'Sara owes', 500, 0, N'');
INSERT INTO SanadDetail (SanadId, Col_Code, Moien_Code, Tafzili_Code, CommentLine, Bed, Bes, TypeLine) VALUES (5, N'201', N'0001', N'0002', N'Sara is owed', 0, 200, N'');
INSERT INTO SanadIndex (SanadId, InvoiceId) VALUES (2, 1);

INSERT INTO Anbar (AnbarName, Description, AnbarAddress) VALUES (N'Main store', N'Sales', N'Street 1');
INSERT INTO Anbar (AnbarName) VALUES (N'Kitchen');
INSERT INTO ProductMainGroup (ProductMainGroupName) VALUES (N'Drinks');
INSERT INTO ProductMainGroup (ProductMainGroupName) VALUES (N'Food');
INSERT INTO ProductSubGroup (ProductMainGroupId, ProductSubGroupName) VALUES (1, N'Hot');
INSERT INTO ProductSubGroup (ProductMainGroupId, ProductSubGroupName) VALUES (2, N'Pizza');
INSERT INTO ProductSubGroup (ProductMainGroupId, ProductSubGroupName) VALUES (2, N'Raw');
INSERT INTO UOM (UOMName) VALUES (N'Piece');
INSERT INTO UOM (UOMName) VALUES (N'Kilogram');
INSERT INTO UOM (UOMName) VALUES (N'Gram');
INSERT INTO Product (AnbarId, ProductSubGroupId, UOMId, ProductCode, ProductName, AvePurchasePrice, PurchasePrice, SalePrice, IsActive, Model, Include_MaliatAvarez, Maliat, Avarez, PercentDiscount)
    VALUES (1, 2, 1, N'P1', N'Pizza', 0, 0, 120000, 1, N'', 1, 9, 1, 0);
INSERT INTO Product (AnbarId, ProductSubGroupId, UOMId, ProductCode, ProductName, AvePurchasePrice, PurchasePrice, SalePrice, IsActive, Model)
    VALUES (2, 3, 3, N'R1', N'Cheese', 50, 45, 0, 1, N'');
INSERT INTO Product (AnbarId, ProductSubGroupId, UOMId, ProductCode, ProductName, AvePurchasePrice, PurchasePrice, SalePrice, IsActive, Model)
    VALUES (2, 3, 1, N'R2', N'Dough', 20000, 20000, 0, 1, N'');
INSERT INTO Product (AnbarId, ProductSubGroupId, UOMId, ProductCode, ProductName, AvePurchasePrice, PurchasePrice, SalePrice, IsActive, Model)
    VALUES (1, 1, 1, N'T1', N'Tea', 4000, 4000, 10000, 1, N'');
INSERT INTO Product (AnbarId, ProductSubGroupId, UOMId, ProductCode, ProductName, AvePurchasePrice, PurchasePrice, SalePrice, IsActive, Model)
    VALUES (1, 1, 1, N'S1', N'Old soda', 0, 0, 5000, 0, N'');
INSERT INTO ProductCodes (ProductId, AnbarId, ProductCode) VALUES (1, 1, N'P1');
INSERT INTO ProductCodes (ProductId, AnbarId, ProductCode) VALUES (4, 1, N'T1');
INSERT INTO ProductCodes (ProductId, AnbarId, ProductCode) VALUES (4, 1, N'T1-B');
INSERT INTO Pro_UOM (ProductId, UOMId, ConvertionFactor, SalePrice, ProductCode, MasrafkonandehPrice, PercentDiscount) VALUES (1, 1, 1, 120000, N'P1', 130000, 0);
INSERT INTO Pro_UOM (ProductId, UOMId, ConvertionFactor, SalePrice, ProductCode, MasrafkonandehPrice, PercentDiscount) VALUES (2, 2, 1000, 0, N'R1', 0, 0);
INSERT INTO Pro_SellType (ProductId, SellTypeId, Price) VALUES (1, 1, 120000);
INSERT INTO Pro_SellType (ProductId, SellTypeId, Price) VALUES (1, 2, 110000);
INSERT INTO Pro_SellType (ProductId, SellTypeId, Price) VALUES (4, 1, 10000);
INSERT INTO Product_Anbar (ProductId, AnbarId, Exist, FirstExist) VALUES (1, 1, 0, 0);
INSERT INTO Product_Anbar (ProductId, AnbarId, Exist, FirstExist) VALUES (2, 2, 1000, 1000);
INSERT INTO Product_Anbar (ProductId, AnbarId, Exist, FirstExist) VALUES (3, 2, 10, 10);
INSERT INTO Product_Anbar (ProductId, AnbarId, Exist, FirstExist) VALUES (4, 1, 50.5, 40);
INSERT INTO Product_Anbar (ProductId, AnbarId, Exist, FirstExist) VALUES (5, 1, 5, 5);

-- sale invoices 1 and 2, purchase invoice 3
INSERT INTO Invoice (InvoiceType, InvoiceNumber, InvoiceDate, TimeUser, CustomerId, SanadId, StatusId) VALUES (N'F', 5001, '2026-03-10', N'10:00', 1, 2, 1);
INSERT INTO Invoice (InvoiceType, InvoiceNumber, InvoiceDate, TimeUser, CustomerId, SanadId, StatusId) VALUES (N'F', 5002, '2026-03-11', N'10:30', 2, 5, 1);
INSERT INTO Invoice (InvoiceType, InvoiceNumber, InvoiceDate, TimeUser, CustomerId, SanadId, StatusId) VALUES (N'K', 9001, '2026-03-05', N'08:00', 2, 0, 1);
INSERT INTO InvoiceItem (InvoiceId, AnbarId, ProductId, ProductCode, UOMId, Few, FewInUOM, Price, DiscountPercent, DiscountValue, SubTotalPrice, Maliat, Avarez)
    VALUES (1, 1, 1, N'P1', 1, 2, 1, 200, 0, 0, 400, 0, 0);
INSERT INTO InvoiceItem (InvoiceId, AnbarId, ProductId, ProductCode, UOMId, Few, FewInUOM, Price, DiscountPercent, DiscountValue, SubTotalPrice, Maliat, Avarez)
    VALUES (1, 1, 4, N'T1', 1, 3, 1, 100, 0, 0, 300, 0, 0);
INSERT INTO InvoiceItem (InvoiceId, AnbarId, ProductId, ProductCode, UOMId, Few, FewInUOM, Price, DiscountPercent, DiscountValue, SubTotalPrice, Maliat, Avarez)
    VALUES (2, 1, 1, N'P1', 1, 1, 1, 200, 0, 0, 200, 0, 0);
INSERT INTO InvoiceItem (InvoiceId, AnbarId, ProductId, ProductCode, UOMId, Few, FewInUOM, Price, DiscountPercent, DiscountValue, SubTotalPrice, Maliat, Avarez)
    VALUES (2, 1, 4, N'T1', 1, 3, 1, 100.5, 10, 30, 301.5, 9, 3);
INSERT INTO InvoiceItem (InvoiceId, AnbarId, ProductId, ProductCode, UOMId, Few, FewInUOM, Price, DiscountPercent, DiscountValue, SubTotalPrice, Maliat, Avarez)
    VALUES (3, 2, 2, N'R1', 3, 1000, 1, 45, 0, 0, 45000, 0, 0);

-- speed invoices: 1, 2 approved sales of the cashier on 2026-03-16; 3 temporary; 4 the admin's; 5 a 'W' return; 6 another day
INSERT INTO SpeedInvoice (CustomerId, UserId, InvoiceType, StatusId, StartDate, StartTime, SubTotalPrice, TotalCharge, TotalDiscount, GerdShodeh, FNaghd, Fcart, FNesieh, Bon, BonBes, TotalPrice, Outer_Order, SaveFlag)
    VALUES (1, 2, N'R', 1, '2026-03-16', N'12:10', 270000, 10000, 5000, 500, 200000, 45000, 0, 30000, 10000, 275000, 1, 1);
INSERT INTO SpeedInvoice (CustomerId, UserId, InvoiceType, StatusId, StartDate, StartTime, SubTotalPrice, TotalCharge, TotalDiscount, GerdShodeh, FNaghd, Fcart, FNesieh, Bon, BonBes, TotalPrice, Outer_Order, SaveFlag)
    VALUES (2, 2, N'R', 1, '2026-03-16', N'13:20', 120000, 0, 2000, 0, 0, NULL, 118000, 0, 0, 118000, 1, 1);
INSERT INTO SpeedInvoice (CustomerId, UserId, InvoiceType, StatusId, StartDate, StartTime, SubTotalPrice, TotalCharge, TotalDiscount, GerdShodeh, FNaghd, Fcart, FNesieh, Bon, BonBes, TotalPrice, Outer_Order, SaveFlag)
    VALUES (1, 2, N'R', 2, '2026-03-16', N'14:00', 600000, 1, 1, 1, 600000, 1, 1, 1, 0, 600000, 0, 1);
INSERT INTO SpeedInvoice (CustomerId, UserId, InvoiceType, StatusId, StartDate, StartTime, SubTotalPrice, TotalCharge, TotalDiscount, GerdShodeh, FNaghd, Fcart, FNesieh, Bon, BonBes, TotalPrice, Outer_Order, SaveFlag)
    VALUES (1, 1, N'R', 1, '2026-03-16', N'15:00', 480000, 0, 0, 0, 430000, 0, 50000, 0, 0, 480000, 1, 1);
INSERT INTO SpeedInvoice (CustomerId, UserId, InvoiceType, StatusId, StartDate, StartTime, SubTotalPrice, TotalCharge, TotalDiscount, GerdShodeh, FNaghd, Fcart, FNesieh, Bon, BonBes, TotalPrice, Outer_Order, SaveFlag)
    VALUES (1, 2, N'W', 2, '2026-03-16', N'16:00', 15000, 0, 0, 0, 15000, 0, 0, 0, 0, 15000, 0, 1);
INSERT INTO SpeedInvoice (CustomerId, UserId, InvoiceType, StatusId, StartDate, StartTime, SubTotalPrice, TotalCharge, TotalDiscount, GerdShodeh, FNaghd, Fcart, FNesieh, Bon, BonBes, TotalPrice, Outer_Order, SaveFlag)
    VALUES (2, 2, N'R', 1, '2026-03-20', N'12:00', 2498, 0, 0, 0, 0, 0, 2368, 0, 0, 2368, 1, 1);
INSERT INTO SpeedInvoiceItem (SpeedInvoiceId, AnbarId, ProductId, ProductCode, UOMId, BaseUOMId, FewInUOM, Few, Price, SubTotalPrice, DiscountPercent, DiscountValue, Maliat, Avarez, TotalPrice)
    VALUES (1, 1, 1, N'P1', 1, 1, 1, 2, 120000, 240000, 0, 0, 0, 0, 240000);
INSERT INTO SpeedInvoiceItem (SpeedInvoiceId, AnbarId, ProductId, ProductCode, UOMId, BaseUOMId, FewInUOM, Few, Price, SubTotalPrice, DiscountPercent, DiscountValue, Maliat, Avarez, TotalPrice)
    VALUES (1, 1, 4, N'T1', 1, 1, 1, 3, 10000, 30000, 0, 0, 0, 0, 30000);
INSERT INTO SpeedInvoiceItem (SpeedInvoiceId, AnbarId, ProductId, ProductCode, UOMId, BaseUOMId, FewInUOM, Few, Price, SubTotalPrice, DiscountPercent, DiscountValue, Maliat, Avarez, TotalPrice)
    VALUES (2, 1, 1, N'P1', 1, 1, 1, 1, 120000, 120000, 0, 2000, 0, 0, 118000);
INSERT INTO SpeedInvoiceItem (SpeedInvoiceId, AnbarId, ProductId, ProductCode, UOMId, BaseUOMId, FewInUOM, Few, Price, SubTotalPrice, DiscountPercent, DiscountValue, Maliat, Avarez, TotalPrice)
    VALUES (3, 1, 1, N'P1', 1, 1, 1, 5, 120000, 600000, 0, 0, 0, 0, 600000);
INSERT INTO SpeedInvoiceItem (SpeedInvoiceId, AnbarId, ProductId, ProductCode, UOMId, BaseUOMId, FewInUOM, Few, Price, SubTotalPrice, DiscountPercent, DiscountValue, Maliat, Avarez, TotalPrice)
    VALUES (4, 1, 1, N'P1', 1, 1, 1, 4, 120000, 480000, 0, 0, 0, 0, 480000);
INSERT INTO SpeedInvoiceItem (SpeedInvoiceId, AnbarId, ProductId, ProductCode, UOMId, BaseUOMId, FewInUOM, Few, Price, SubTotalPrice, DiscountPercent, DiscountValue, Maliat, Avarez, TotalPrice)
    VALUES (6, 1, 4, N'T1', 1, 1, 1, 2.5, 999, 2497.5, 10, 249.75, 100, 20, 2368);
INSERT INTO SpeedInvoiceVaseteh (SpeedInvoiceId, VasetehId) VALUES (2, 3);
INSERT INTO SpeedInvoiceVaseteh (SpeedInvoiceId, VasetehId) VALUES (6, 3);

INSERT INTO RestShift (ShiftName) VALUES (N'Morning');
INSERT INTO RestShift (ShiftName) VALUES (N'Evening');
INSERT INTO DashboardRemoteDevices (AndroidDeviceId, TabadolKey, IsActive) VALUES (N'android-1', N'key-1', 1);
INSERT INTO DashboardRemoteDevices (AndroidDeviceId, TabadolKey, IsActive) VALUES (N'android-2', N'key-2', 0);

-- production: the pizza's formula ('T') with two raw materials and an overhead; a 'J' formula for tea
INSERT INTO TolidFormula (AnbarId, ProductId, ProductCode, UOMId, Comment, UserId, TypeLine) VALUES (1, 1, N'P1', 1, N'Pizza', 1, N'T');
INSERT INTO TolidFormula (AnbarId, ProductId, ProductCode, UOMId, Comment, UserId, TypeLine) VALUES (1, 4, N'T1', 1, N'Tea', 1, N'J');
INSERT INTO TolidFormulaItem (TolidFormulaId, AnbarId, ProductId, ProductCode, BaseUOMId, UOMId, FewInUOM, Few, Description) VALUES (1, 2, 2, N'R1', 3, 3, 1, 150, N'cheese');
INSERT INTO TolidFormulaItem (TolidFormulaId, AnbarId, ProductId, ProductCode, BaseUOMId, UOMId, FewInUOM, Few, Description) VALUES (1, 2, 3, N'R2', 1, 1, 1, 1, N'dough');
INSERT INTO TolidFormula_HazinehSarfasl (TolidFormulaId, HazinehSarfaslId, HazinehValue) VALUES (1, 10, 5000);
INSERT INTO Invoice_Tolid (AnbarId, ProductId, ProductCode, UOMId, InvoiceType, InvoiceNumber, InvoiceDate, Few, Price, UserId) VALUES (1, 1, N'P1', 1, N'T', 7, '2026-03-01', 1, 30000, 1);
INSERT INTO Invoice_Tolid (AnbarId, ProductId, ProductCode, UOMId, InvoiceType, InvoiceNumber, InvoiceDate, Few, Price, UserId) VALUES (1, 4, N'T1', 1, N'J', 20, '2026-03-01', 1, 4000, 1);
INSERT INTO Setup1 (Name, IntegerValue) VALUES (N'PhiMavadAvvaliyehInTolid', 0);
