/*
 * Exposes an ASMX SOAP service whose web methods are thin pass-throughs to data-access classes in
 * the DA namespace: each call builds a fresh DA object, forwards its arguments and returns that
 * object's result unchanged. The class has no fields, so no state is shared between calls and
 * calls may come in any order. Besides the lookups, listings and per-user sums, it offers
 * password-based string encryption built on two helper methods that are public but carry no
 * WebMethod attribute, so they are not published as operations. Unhandled exceptions from a DA
 * call reach the client as SOAP faults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;

namespace BridaRel
{
    /// <summary>
    /// The attributes set the XML namespace for the service's messages, declare WS-I Basic Profile
    /// 1.1 conformance, and keep the class out of the designer toolbox.
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class Service1 : System.Web.Services.WebService
    {

        /// <summary>
        /// Returns a fixed string and touches no DA class, so it answers even when the data layer
        /// fails.
        /// </summary>
        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World";
        }


        /// <summary>
        /// Encrypts bytes with Rijndael in its default settings (CBC mode, PKCS7 padding, 128-bit
        /// blocks) using the given key and IV; Encrypt supplies a 32-byte key and a 16-byte IV,
        /// which makes it AES-256. A key or IV of a length Rijndael does not accept makes the
        /// setter throw CryptographicException.
        /// </summary>
        public byte[] EncryptArray(byte[] clearData, byte[] Key, byte[] IV)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.Security.Cryptography.Rijndael alg = System.Security.Cryptography.Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            System.Security.Cryptography.CryptoStream cs =
                new System.Security.Cryptography.CryptoStream(ms,
                    alg.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);

            // Encrypt the data and write it to the memory stream.
            cs.Write(clearData, 0, clearData.Length);
            // Closing the CryptoStream flushes the final padded block, so reading ms before this
            // would lose the last block; for example, 6 plaintext bytes come out as 16 cipher
            // bytes.
            cs.Close();
            // MemoryStream.ToArray still works after the stream has been closed by cs.Close, which
            // is why it can follow it.
            byte[] encryptedData = ms.ToArray();
            return encryptedData;
        }

        /// <summary>
        /// Turns text into Base64 ciphertext: the text becomes UTF-16 bytes, a key and IV are
        /// derived from the password, and EncryptArray does the cipher work. Example: "abc" gives 6
        /// bytes, padded to one 16-byte block, which becomes 24 Base64 characters.
        /// </summary>
        [WebMethod]
        public string Encrypt(string clearText, string Password)
        {
            // Encoding.Unicode is UTF-16 little-endian, two bytes per character, and Decrypt must
            // decode with the same encoding; a null clearText throws ArgumentNullException here.
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);

            // This salt array must stay identical to the one in Decrypt; any change means
            // ciphertext made earlier can no longer be decrypted with the same password.
            System.Security.Cryptography.PasswordDeriveBytes pdb = new System.Security.Cryptography.PasswordDeriveBytes(Password,
                new byte[] {
            0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09,
            0x0a, 0x0b, 0x0c, 0x0d
                });

            // Order matters: the first GetBytes call yields the 32-byte key and the next one the
            // 16-byte IV, and Decrypt repeats the same two calls in the same order to rebuild
            // them.
            byte[] encryptedData = EncryptArray(clearBytes,
                pdb.GetBytes(32), pdb.GetBytes(16));

            // Base64 lets the binary ciphertext travel as a SOAP string.
            return Convert.ToBase64String(encryptedData);
        }

        /// <summary>
        /// Reverses Encrypt: the Base64 text is decoded, the same password and salt rebuild the key
        /// and IV, and DecryptArray recovers the UTF-16 bytes.
        /// </summary>
        [WebMethod]
        public string Decrypt(string cipherText, string Password)
        {
            // Text that is not valid Base64 makes FromBase64String throw FormatException before
            // any decryption starts.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);

            System.Security.Cryptography.PasswordDeriveBytes pdb = new System.Security.Cryptography.PasswordDeriveBytes(Password,
                new byte[] {
            0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09,
            0x0a, 0x0b, 0x0c, 0x0d
                });


            // Must match Encrypt's call order: 32 bytes for the key first, then 16 for the IV.
            byte[] decryptedData = DecryptArray(cipherBytes,
                pdb.GetBytes(32), pdb.GetBytes(16));

            // Decoding with Encoding.Unicode mirrors Encrypt; any other encoding would garble the
            // result.
            return System.Text.Encoding.Unicode.GetString(decryptedData);
        }

        /// <summary>
        /// Mirror of EncryptArray using a decryptor: cipher bytes written into the CryptoStream
        /// come out as plaintext in ms.
        /// </summary>
        public byte[] DecryptArray(byte[] cipherData, byte[] Key, byte[] IV)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.Security.Cryptography.Rijndael alg = System.Security.Cryptography.Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            System.Security.Cryptography.CryptoStream cs =
                new System.Security.Cryptography.CryptoStream(ms, alg.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);

            cs.Write(cipherData, 0, cipherData.Length);
            // Close processes the final block and strips the padding; with a wrong key or altered
            // cipher text the padding check usually fails and throws CryptographicException here.
            cs.Close();
            byte[] decryptedData = ms.ToArray();
            return decryptedData;
        }

        /// <summary>
        /// Reads the server's local clock with DateTime.Now, so callers get the server's date as
        /// converted by CommonDA.MiladiToShamsi, not their own local date.
        /// </summary>
        [WebMethod]
        public string GetCurrentShamsiDateFromServer()
        {
            string RetStr= "";

            DA.CommonDA CommonDA = new DA.CommonDA();
            DateTime MiladiDate = System.DateTime.Now;

            RetStr= CommonDA.MiladiToShamsi(MiladiDate);
            return RetStr;
        }

        /// <summary>
        /// Passes Criteria to UsersDA.FindAllUsers untouched; this class adds no filtering or
        /// checks.
        /// </summary>
        [WebMethod]
        public List<DATA.UsersDATA> FindAllUsers(string Criteria)
        {
            DA.UsersDA UsersDA = new DA.UsersDA();
            return UsersDA.FindAllUsers(Criteria);
        }

        #region Banks

        [WebMethod]
        public List<DATA.BankAccountsDATA> FindAllBankAccounts()
        {
            DA.BankAccountsDA bankAccountsDA = new DA.BankAccountsDA();
            return bankAccountsDA.FindAllBankAccounts();
        }

        [WebMethod]
        public List<DATA.BanksDATA> FindAllBanks()
        {
            DA.BanksDA banksDA = new DA.BanksDA();
            return banksDA.FindAllBanks();
        }

        #endregion  Banks

        #region Customer

        [WebMethod]
        public List<DATA.CustomerDATA> FindAllCustomer(string Criteria)
        {
            DA.CustomerDA CustomerDA = new DA.CustomerDA();
            return CustomerDA.FindAllCustomer(Criteria);
        }

        /// <summary>
        /// Passes the customer id, the Shamsi date range strings and ManghoolIsZero straight to
        /// SanadDA, and the rows come back as MoienDTO objects.
        /// </summary>
        [WebMethod]
        public List<DTO.MoienDTO> GetCustomerMoien(int CustomerId, string _ShamsiFromDate, string _ShamsiToDate, bool ManghoolIsZero)
        {
            DA.SanadDA SanadDA = new DA.SanadDA();
            return SanadDA.GetCustomerMoien(CustomerId, _ShamsiFromDate, _ShamsiToDate, ManghoolIsZero);
        }

        /// <summary>
        /// Takes the same arguments as GetCustomerMoien, but SanadDA returns MoienWithProductDTO
        /// rows, which add Few, Price and TextInvoiceTitle.
        /// </summary>
        [WebMethod]
        public List<DTO.MoienWithProductDTO> GetCustomerMoienWithProduct(int CustomerId, string _ShamsiFromDate, string _ShamsiToDate, bool ManghoolIsZero)
        {
            DA.SanadDA SanadDA = new DA.SanadDA();
            return SanadDA.GetCustomerMoienWithProduct(CustomerId, _ShamsiFromDate, _ShamsiToDate, ManghoolIsZero);
        }


        #endregion Customer

        #region Anbar

        [WebMethod]
        public List<DATA.AnbarDATA> FindAllAnbar(string Criteria)
        {
            DA.AnbarDA anbarDA = new DA.AnbarDA();
            return anbarDA.FindAllAnbar(Criteria);
        }

        #endregion  Anbar

        #region Product

        #region Pro_SellType

        [WebMethod]
        public List<DATA.Pro_SellTypeDATA> FindAllPro_SellType(string Criteria)
        {
            DA.Pro_SellTypeDA pro_SellTypeDA = new DA.Pro_SellTypeDA();
            return pro_SellTypeDA.FindAllPro_SellType(Criteria);
        }

        #endregion Pro_SellType

        #region Pro_UOM

        /// <summary>
        /// FindAllPro_UOM and FindAllUOM take no Criteria argument, unlike most lookups here.
        /// </summary>
        [WebMethod]
        public List<DATA.Pro_UOMDATA> FindAllPro_UOM()
        {
            DA.Pro_UOMDA pro_UOMDA = new DA.Pro_UOMDA();
            return pro_UOMDA.FindAllPro_UOM();
        }
        #endregion Pro_UOM

        #region Product_Anbar

        [WebMethod]
        public List<DATA.Product_AnbarDATA> FindAllProduct_Anbar(string Criteria)
        {
            DA.Product_AnbarDA product_AnbarDA = new DA.Product_AnbarDA();
            return product_AnbarDA.FindAllProduct_Anbar(Criteria);
        }

        /// <summary>
        /// Returns the single decimal from Product_AnbarDA for one AnbarId and ProductId pair.
        /// </summary>
        [WebMethod]
        public decimal GetExistOfProduct(int AnbarId, int ProductId)
        {
            DA.Product_AnbarDA product_AnbarDA = new DA.Product_AnbarDA();
            decimal RetDecimal= product_AnbarDA.GetExistOfProduct(AnbarId, ProductId);
            return RetDecimal;
        }

        #endregion Product_Anbar

        #region ProductCodes

        [WebMethod]
        public List<DATA.ProductCodesDATA> FindAllProductCodes(string Criteria)
        {
            DA.ProductCodesDA productCodesDA = new DA.ProductCodesDA();
            return productCodesDA.FindAllProductCodes(Criteria);
        }

        #endregion ProductCodes

        #region Product

        [WebMethod]
        public List<DATA.ProductDATA> FindAllProduct(string Criteria)
        {
            DA.ProductDA productDA = new DA.ProductDA();
            return productDA.FindAllProduct(Criteria);
        }

        [WebMethod]
        public List<DATA.ProductMainGroupDATA> FindAllProductMainGroup(string Criteria)
        {
            DA.ProductMainGroupDA productMainGroupDA = new DA.ProductMainGroupDA();
            return productMainGroupDA.FindAllProductMainGroup(Criteria);
        }

        [WebMethod]
        public List<DATA.ProductSubGroupDATA> FindAllProductSubGroup(string Criteria)
        {
            DA.ProductSubGroupDA productSubGroupDA = new DA.ProductSubGroupDA();
            return productSubGroupDA.FindAllProductSubGroup(Criteria);
        }

        [WebMethod]
        public List<DATA.UOMDATA> FindAllUOM()
        {
            DA.UOMDA UOMDA = new DA.UOMDA();
            return UOMDA.FindAllUOM();
        }
        #endregion Product

        #endregion Product

        #region DashboardRemoteDevices

        /// <summary>
        /// Looks up one DashboardRemoteDevicesDATA by the device id string; the result is whatever
        /// the DA returns, with no checks here.
        /// </summary>
        [WebMethod]
        public DATA.DashboardRemoteDevicesDATA GetDashboardRemoteDevice(string AndroidDeviceId)
        {
            DA.DashboardRemoteDevicesDA dashboardRemoteDevicesDA = new DA.DashboardRemoteDevicesDA();
            return dashboardRemoteDevicesDA.GetDashboardRemoteDevice(AndroidDeviceId);
        }

        #endregion DashboardRemoteDevices

        #region BargriSpeed

        /// <summary>
        /// Served by ProductSubGroupDA, the same DA class as FindAllProductSubGroup, but returns
        /// SubMainDTO rows.
        /// </summary>
        [WebMethod]
        public List<DTO.SubMainDTO> FindAllSubMain()
        {
            DA.ProductSubGroupDA productSubGroupDA = new DA.ProductSubGroupDA();
            return productSubGroupDA.FindAllSubMain();
        }

        #endregion BargriSpeed

        #region InvoiceItem

        /// <summary>
        /// GetInvoiceItemList and GetForoshResult both go through InvoiceDA with the raw Criteria
        /// string.
        /// </summary>
        [WebMethod]
        public List<DATA.InvoiceItemDATA> GetInvoiceItemList(string Criteria)
        {
            DA.InvoiceDA invoiceDA = new DA.InvoiceDA();
            List<DATA.InvoiceItemDATA> InvoiceItemList = invoiceDA.GetInvoiceItemList(Criteria);
            return InvoiceItemList;
        }
        #endregion InvoiceItem

        #region Gozaresh

        [WebMethod]
        public List<DATA.ForoshResultDATA> GetForoshResult(string Criteria)
        {
            DA.InvoiceDA invoiceDA = new DA.InvoiceDA();
            List<DATA.ForoshResultDATA> ForoshResultList = invoiceDA.GetForoshResult(Criteria);
            return ForoshResultList;
        }

        #endregion Gozaresh

        #region Sarfasl

        [WebMethod]
        public List<DTO.SarfaslDTO> FindAllSarfasl(string Criteria)
        {
            DA.SarfaslDA sarfaslDA = new DA.SarfaslDA();
            List<DTO.SarfaslDTO> sarfaslDTOs = sarfaslDA.FindAllSarfasl(Criteria);
            return sarfaslDTOs;
        }

        [WebMethod]
        public List<DTO.ReportDafaterResultDTO> FindReportDafaterResult(string Criteria)
        {
            DA.SarfaslDA sarfaslDA = new DA.SarfaslDA();
            List<DTO.ReportDafaterResultDTO> reportDafaterResultDTOs = sarfaslDA.FindReportDafaterResult(Criteria);
            return reportDafaterResultDTOs;
        }

        /// <summary>
        /// Unlike the other Sarfasl methods, this one returns a single
        /// ReportDafaterResultManghoolDTO rather than a list.
        /// </summary>
        [WebMethod]
        public DTO.ReportDafaterResultManghoolDTO GetReportDafaterResultManghool(string Criteria)
        {
            DA.SarfaslDA sarfaslDA = new DA.SarfaslDA();
            DTO.ReportDafaterResultManghoolDTO reportDafaterResultManghoolDTO = sarfaslDA.GetReportDafaterResultManghool(Criteria);
            return reportDafaterResultManghoolDTO;
        }


        #endregion Sarfasl

        #region SpeedInvoice


        [WebMethod]
        public List<DTO.SpeedInvoiceDTO> FindAllSpeedInvoiceKolli(string Criteria)
        {
            DA.SpeedInvoiceDA speedInvoiceDA = new DA.SpeedInvoiceDA();
            List<DTO.SpeedInvoiceDTO> speedInvoiceDTOs = speedInvoiceDA.FindAllSpeedInvoiceKolli(Criteria);
            return speedInvoiceDTOs;
        }

        /// <summary>
        /// Kolli items are fetched by a SpeedInvoiceId, while the Jozee items below take a Criteria
        /// string.
        /// </summary>
        [WebMethod]
        public List<DTO.SpeedInvoiceItemDTO> FindAllSpeedInvoiceKolliItems(int SpeedInvoiceId)
        {
            DA.SpeedInvoiceItemDA speedInvoiceItemDA = new DA.SpeedInvoiceItemDA();
            List<DTO.SpeedInvoiceItemDTO> speedInvoiceItemDTOs = speedInvoiceItemDA.FindAllSpeedInvoiceKolliItems(SpeedInvoiceId);
            return speedInvoiceItemDTOs;
        }
        [WebMethod]
        public List<DTO.SpeedInvoiceItemDTO> FindAllSpeedInvoiceJozeeItems(string Criteria)
        {
            DA.SpeedInvoiceItemDA speedInvoiceItemDA = new DA.SpeedInvoiceItemDA();
            List<DTO.SpeedInvoiceItemDTO> speedInvoiceItemDTOs = speedInvoiceItemDA.FindAllSpeedInvoiceJozeeItems(Criteria);
            return speedInvoiceItemDTOs;
        }

        [WebMethod]
        public List<DTO.TaeedSeparateByDateDTO> FindTaeedSeparateByDate(string InvoiceType)
        {
            DA.SpeedInvoiceDA speedInvoiceDA = new DA.SpeedInvoiceDA();
            List<DTO.TaeedSeparateByDateDTO> taeedSeparateByDateDTOs = speedInvoiceDA.FindTaeedSeparateByDate(InvoiceType);
            return taeedSeparateByDateDTOs;
        }

        /// <summary>
        /// The weekday comes from CommonDA.RetDayOfWeak for the given Shamsi date string; no
        /// parsing happens here.
        /// </summary>
        [WebMethod]
        public string RetDayOfWeak(string ShamsiDate)
        {
            string DayOfWeak = "";
            DA.CommonDA CommonDA = new DA.CommonDA();
            DayOfWeak = CommonDA.RetDayOfWeak(ShamsiDate);
            return DayOfWeak;
        }

        /// <summary>
        /// Returns the int count from SpeedInvoiceDA for one invoice type, user and Shamsi date.
        /// </summary>
        [WebMethod]
        public int FindFewMovaghatSeparateByDate(string InvoiceType, int UserId, string ShamsiDate)
        {
            int Few = 0;
             DA.SpeedInvoiceDA SpeedInvoiceDA=new DA.SpeedInvoiceDA();
            Few = SpeedInvoiceDA.FindFewMovaghatSeparateByDate(InvoiceType, UserId, ShamsiDate);
            return Few;
        }

        [WebMethod]
        public List<DTO.SarfaslIdNameDTO> FindRealSarfaslIdName(string Criteria)
        {
            DA.SarfaslDA sarfaslDA=new DA.SarfaslDA();
            List<DTO.SarfaslIdNameDTO> sarfaslIdNameDTOs = sarfaslDA.FindRealSarfaslIdName(Criteria);
            return sarfaslIdNameDTOs;
        }

        [WebMethod]
        public List<DTO.ShiftDTO> FindAllShift(string Criteria)
        {
            DA.ShiftDA shiftDA = new DA.ShiftDA();
            List<DTO.ShiftDTO> shiftDTOs= shiftDA.FindAllShift(Criteria);
            return shiftDTOs;
        }

        /// <summary>
        /// The Sum...OfUserId methods share one shape: a user id, an invoice type and a Miladi date
        /// range as strings, each answered by one SpeedInvoiceDA sum.
        /// </summary>
        [WebMethod]
        public decimal SumSubTotalPriceOfUserId(int UserId, string InvoiceType, string MiladiFromDate, string MiladiToDate)
        {
            decimal ReturnValue = 0;
            DA.SpeedInvoiceDA speedInvoiceDA = new DA.SpeedInvoiceDA();
            ReturnValue = speedInvoiceDA.SumSubTotalPriceOfUserId(UserId, InvoiceType, MiladiFromDate, MiladiToDate);
            return ReturnValue;
        }

        [WebMethod]
        public decimal SumChargeOfUserId(int UserId, string InvoiceType, string MiladiFromDate, string MiladiToDate)
        {
            decimal ReturnValue = 0;
            DA.SpeedInvoiceDA speedInvoiceDA = new DA.SpeedInvoiceDA();
            ReturnValue = speedInvoiceDA.SumChargeOfUserId(UserId, InvoiceType, MiladiFromDate, MiladiToDate);
            return ReturnValue;
        }

        /// <summary>
        /// The parameter is named User_Id, not UserId as in the other sums; ASMX uses parameter
        /// names as SOAP element names, so clients must send User_Id here.
        /// </summary>
        [WebMethod]
        public decimal SumKosoratOfUserId(int User_Id, string InvoiceType, string MiladiFromDate, string MiladiToDate)
        {
            decimal ReturnValue = 0;
            DA.SpeedInvoiceDA speedInvoiceDA = new DA.SpeedInvoiceDA();
            ReturnValue = speedInvoiceDA.SumKosoratOfUserId(User_Id, InvoiceType, MiladiFromDate, MiladiToDate);
            return ReturnValue;
        }

        [WebMethod]
        public decimal SumGerdShodehOfUserId(int UserId, string InvoiceType, string MiladiFromDate, string MiladiToDate)
        {
            decimal ReturnValue = 0;
            DA.SpeedInvoiceDA speedInvoiceDA = new DA.SpeedInvoiceDA();
            ReturnValue = speedInvoiceDA.SumGerdShodehOfUserId(UserId, InvoiceType, MiladiFromDate, MiladiToDate);
            return ReturnValue;
        }

        [WebMethod]
        public decimal SumNaghdBarghashtiOfUserId(int UserId, string InvoiceType, string MiladiFromDate, string MiladiToDate)
        {
            decimal ReturnValue = 0;
            DA.SpeedInvoiceDA speedInvoiceDA = new DA.SpeedInvoiceDA();
            ReturnValue = speedInvoiceDA.SumNaghdBarghashtiOfUserId(UserId, MiladiFromDate, MiladiToDate);
            return ReturnValue;
        }

        [WebMethod]
        public decimal SumNaghdOfUserId(int UserId, string InvoiceType, string MiladiFromDate, string MiladiToDate)
        {
            decimal ReturnValue = 0;
            DA.SpeedInvoiceDA speedInvoiceDA = new DA.SpeedInvoiceDA();
            ReturnValue = speedInvoiceDA.SumNaghdOfUserId(UserId, InvoiceType, MiladiFromDate, MiladiToDate);
            return ReturnValue;
        }

        [WebMethod]
        public decimal SumNesiehOfUserId(int UserId, string InvoiceType, string MiladiFromDate, string MiladiToDate)
        {
            decimal ReturnValue = 0;
            DA.SpeedInvoiceDA speedInvoiceDA = new DA.SpeedInvoiceDA();
            ReturnValue = speedInvoiceDA.SumNesiehOfUserId(UserId, InvoiceType, MiladiFromDate, MiladiToDate);
            return ReturnValue;
        }

        [WebMethod]
        public decimal SumBonOfUserId(int UserId, string InvoiceType, string MiladiFromDate, string MiladiToDate)
        {
            decimal ReturnValue = 0;
            DA.SpeedInvoiceDA speedInvoiceDA = new DA.SpeedInvoiceDA();
            ReturnValue = speedInvoiceDA.SumBonOfUserId(UserId, InvoiceType, MiladiFromDate, MiladiToDate);
            return ReturnValue;
        }

        [WebMethod]
        public decimal SumCartOfUserId(int UserId, string InvoiceType, string MiladiFromDate, string MiladiToDate)
        {
            decimal ReturnValue = 0;
            DA.SpeedInvoiceDA speedInvoiceDA = new DA.SpeedInvoiceDA();
            ReturnValue = speedInvoiceDA.SumCartOfUserId(UserId, InvoiceType, MiladiFromDate, MiladiToDate);
            return ReturnValue;
        }

        /// <summary>
        /// Returns the date reported by SanadDA.DateOfFirstDaemiSanad as a DateTime in the SOAP
        /// reply.
        /// </summary>
        [WebMethod]
        public DateTime DateOfFirstDaemiSanad()
        {
            DateTime RetDateTime = System.DateTime.Now;
            DA.SanadDA SanadDA = new DA.SanadDA();
            RetDateTime = SanadDA.DateOfFirstDaemiSanad();

            return RetDateTime;
        }


        /// <summary>
        /// Fetches the full VasetehOuterStatusDTO list from SpeedInvoiceDA but sends only its
        /// Count, so the client receives a number, not the rows.
        /// </summary>
        [WebMethod]
        public int FindVasetehOuterTasviehCount(string Criteria)
        {
            int Count = 0;
            DA.SpeedInvoiceDA SpeedInvoiceDA = new DA.SpeedInvoiceDA();
            List<DTO.VasetehOuterStatusDTO> vasetehOuterStatusDTOs = SpeedInvoiceDA.FindVasetehOuterTasvieh(Criteria);
            Count = vasetehOuterStatusDTOs.Count;

            return Count;
        }

        /// <summary>
        /// Void web methods still send an empty SOAP reply, so the client learns of success only
        /// from the absence of a fault.
        /// </summary>
        [WebMethod]
        public void DeleteOfSpeedMovaghatByUserId(int UserId, string InvoiceType, string MiladiFromDate)
        {
            DA.SpeedInvoiceDA SpeedInvoiceDA = new DA.SpeedInvoiceDA();
            SpeedInvoiceDA.DeleteOfSpeedMovaghatByUserId(UserId, InvoiceType, MiladiFromDate);
        }

        /// <summary>
        /// Clears by user id alone, with no invoice type or date, unlike
        /// DeleteOfSpeedMovaghatByUserId.
        /// </summary>
        [WebMethod]
        public void DeleteOfSpeedMovaghatOfPocketPcByUserId(int UserId)
        {
            DA.SpeedInvoiceDA SpeedInvoiceDA = new DA.SpeedInvoiceDA();
            SpeedInvoiceDA.DeleteOfSpeedMovaghatOfPocketPcByUserId(UserId);
        }

        /// <summary>
        /// Forwards the user id, invoice type and Miladi start date to SpeedInvoiceDA.AutoRestTolid
        /// and returns nothing.
        /// </summary>
        [WebMethod]
        public void AutoRestTolid(int UserId, string InvoiceType, string MiladiFromDate)
        {
            DA.SpeedInvoiceDA SpeedInvoiceDA = new DA.SpeedInvoiceDA();
            SpeedInvoiceDA.AutoRestTolid(UserId, InvoiceType, MiladiFromDate);
        }

        #endregion SpeedInvoice
    }
}
