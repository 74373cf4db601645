/*
 * Reads customer records from a SQL Server database with ADO.NET, maps them onto CustomerDATA
 * objects, and writes back a customer's coordinates. Every method opens its own SqlConnection from
 * the connection string read once in the constructor, runs one text command, and lets using blocks
 * dispose the reader, command and connection, so calls share no state beyond that string. Row
 * mappers look columns up by name and copy a value only when it is not DBNull. Two methods splice
 * a caller's SQL fragment into the query, while the rest bind parameters. Failures are handled per
 * method: rethrown, or turned into null, an empty string or zero.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using BridaRel.DATA;

namespace BridaRel.DA
{
    /// <summary>
    /// Holds nothing but the connection string, so one instance can serve repeated calls, and no
    /// method has to be called before another.
    /// </summary>
    public class CustomerDA
    {

        /// <summary>
        /// Set only in the constructor and read by every method, each of which builds a fresh
        /// SqlConnection from it and disposes it before returning.
        /// </summary>
        private readonly String _ConSTR;
        /// <summary>
        /// Reads the "MyConstring" entry from the application configuration. If that entry is
        /// absent, the ConnectionStrings indexer yields null and reading ConnectionString throws,
        /// so construction itself fails rather than the first query.
        /// </summary>
        public CustomerDA()
        {
            _ConSTR = System.Configuration.ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }


        #region GetCustomerByCustomerId

        /// <summary>
        /// Loads one customer by primary key. When the row exists, a filled CustomerDATA comes
        /// back. When no row matches, the first IsDBNull call below throws because the reader has
        /// no current row, and the catch turns that into null, so callers must test the result for
        /// null. Connection errors and conversion errors also end as null, not as an exception.
        /// </summary>
        public CustomerDATA GetById(int _CustomerId)
        {
            // Created before the query runs, so any column that comes back NULL leaves its
            // property at whatever CustomerDATA initialises it to.
            CustomerDATA Cust = new CustomerDATA();

            using (SqlConnection Con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand Com = new SqlCommand())
                {
                    Com.Connection = Con;
                    Com.CommandType = System.Data.CommandType.Text;
                    // Every name passed to GetOrdinal below must appear in this SELECT list,
                    // because a missing or renamed column makes GetOrdinal throw, and here that
                    // ends as a null result. TOP (100) PERCENT leaves the row set unchanged.
                    // ISNULL on CodePosti, Job, Latitude and Longitude means those four never
                    // arrive as NULL. MasirId and Mandeh are not selected here, unlike the list
                    // queries, so this method never sets them.
                    Com.CommandText =
                        " SELECT     TOP (100) PERCENT CustomerId, CustomerCode , FirstName , LastName, FullName, Col_Code_Bed ,Moien_Code_Bed ," +
                        " Tafzili_Code_Bed, Col_Code_Bes ,Moien_Code_Bes, Tafzili_Code_Bes, Address , OfficeTel, OfficeMobile , "
                        + " Description, AliasName , EconomicCode , ContactDate , NationCode, FaxNo, Email, WebSite , ConnectCustName , ConnectCustTel ,"
                        + "ConnectCustMobile, MohlatTasviyeh ,Etebar, FactOutOfEtebar ,FirstBedBes, IsActive, Kharid ,Foroosh,Personel , Vaseteh ,Porsant, "
                        + "InBlackList, SellTypeId , "
                        + " ISNULL(CodePosti,'') AS CodePosti, ISNULL(Job,'') AS Job , ISNULL(Latitude,0) AS Latitude,ISNULL(Longitude,0) AS Longitude  "
                        + "FROM         dbo.Customer  "
                        + "Where CustomerId=@CustomerId";
                    Com.Parameters.Clear();
                    // The id is bound as a parameter whose type AddWithValue infers from the int
                    // argument, so the id is not part of the SQL text.
                    Com.Parameters.AddWithValue("@CustomerId", _CustomerId);

                    try
                    {
                        Con.Open();
                        using (SqlDataReader Rd = Com.ExecuteReader())
                        {
                            // The return value of Read is ignored. A missing row shows up only
                            // when the first column access throws, as described above. If several
                            // rows matched, only the first would be mapped.
                            Rd.Read();

                            // Each block below follows the same pattern: resolve the ordinal by
                            // name, skip the assignment on DBNull, then convert. Convert.ToInt32,
                            // ToDecimal, ToBoolean and ToDateTime throw when the stored value
                            // cannot be converted, which lands in the catch and throws away the
                            // partly filled object.
                            int _CustomerIdCol = Rd.GetOrdinal("CustomerId");
                            if (!Rd.IsDBNull(_CustomerIdCol))
                                Cust.CustomerId = Convert.ToInt32(Rd[_CustomerIdCol]);

                            int _CustomerCodeCol = Rd.GetOrdinal("CustomerCode");
                            if (!Rd.IsDBNull(_CustomerCodeCol))
                                Cust.CustomerCode = Rd[_CustomerCodeCol].ToString();

                            int _FirstNameCol = Rd.GetOrdinal("FirstName");
                            if (!Rd.IsDBNull(_FirstNameCol))
                                Cust.FirstName = Rd[_FirstNameCol].ToString();

                            int _LastNameCol = Rd.GetOrdinal("LastName");
                            if (!Rd.IsDBNull(_LastNameCol))
                                Cust.LastName = Rd[_LastNameCol].ToString();


                            int _FullNameCol = Rd.GetOrdinal("FullName");
                            if (!Rd.IsDBNull(_FullNameCol))
                                Cust.FullName = Rd[_FullNameCol].ToString();

                            int _Col_Code_BedCol = Rd.GetOrdinal("Col_Code_Bed");
                            if (!Rd.IsDBNull(_Col_Code_BedCol))
                                Cust.Col_Code_Bed = Rd[_Col_Code_BedCol].ToString();


                            int _Moien_Code_BedCol = Rd.GetOrdinal("Moien_Code_Bed");
                            if (!Rd.IsDBNull(_Moien_Code_BedCol))
                                Cust.Moien_Code_Bed = Rd[_Moien_Code_BedCol].ToString();

                            int _Tafzili_Code_BedCol = Rd.GetOrdinal("Tafzili_Code_Bed");
                            if (!Rd.IsDBNull(_Tafzili_Code_BedCol))
                                Cust.Tafzili_Code_Bed = Rd[_Tafzili_Code_BedCol].ToString();


                            int _Col_Code_BesCol = Rd.GetOrdinal("Col_Code_Bes");
                            if (!Rd.IsDBNull(_Col_Code_BesCol))
                                Cust.Col_Code_Bes = Rd[_Col_Code_BesCol].ToString();

                            int _Moien_Code_BesCol = Rd.GetOrdinal("Moien_Code_Bes");
                            if (!Rd.IsDBNull(_Moien_Code_BesCol))
                                Cust.Moien_Code_Bes = Rd[_Moien_Code_BesCol].ToString();

                            int _Tafzili_Code_BesCol = Rd.GetOrdinal("Tafzili_Code_Bes");
                            if (!Rd.IsDBNull(_Tafzili_Code_BesCol))
                                Cust.Tafzili_Code_Bes = Rd[_Tafzili_Code_BesCol].ToString();

                            int _AddressCol = Rd.GetOrdinal("Address");
                            if (!Rd.IsDBNull(_AddressCol))
                                Cust.Address = Rd[_AddressCol].ToString();

                            int _OfficeTelCol = Rd.GetOrdinal("OfficeTel");
                            if (!Rd.IsDBNull(_OfficeTelCol))
                                Cust.OfficeTel = Rd[_OfficeTelCol].ToString();

                            int _OfficeMobileCol = Rd.GetOrdinal("OfficeMobile");
                            if (!Rd.IsDBNull(_OfficeMobileCol))
                                Cust.OfficeMobile = Rd[_OfficeMobileCol].ToString();

                            int _DescriptionCol = Rd.GetOrdinal("Description");
                            if (!Rd.IsDBNull(_DescriptionCol))
                                Cust.Description = Rd[_DescriptionCol].ToString();


                            int _AliasNameCol = Rd.GetOrdinal("AliasName");
                            if (!Rd.IsDBNull(_AliasNameCol))
                                Cust.AliasName = Rd[_AliasNameCol].ToString();

                            int _EconomicCodeCol = Rd.GetOrdinal("EconomicCode");
                            if (!Rd.IsDBNull(_EconomicCodeCol))
                                Cust.EconomicCode = Rd[_EconomicCodeCol].ToString();

                            int _ContactDateCol = Rd.GetOrdinal("ContactDate");
                            if (!Rd.IsDBNull(_ContactDateCol))
                                Cust.ContactDate = Convert.ToDateTime(Rd[_ContactDateCol]);

                            int _NationCodeCol = Rd.GetOrdinal("NationCode");
                            if (!Rd.IsDBNull(_NationCodeCol))
                                Cust.NationCode = Rd[_NationCodeCol].ToString();

                            int _FaxNoCol = Rd.GetOrdinal("FaxNo");
                            if (!Rd.IsDBNull(_FaxNoCol))
                                Cust.FaxNo = Rd[_FaxNoCol].ToString();

                            int _EmailCol = Rd.GetOrdinal("Email");
                            if (!Rd.IsDBNull(_EmailCol))
                                Cust.Email = Rd[_EmailCol].ToString();

                            int _WebSiteCol = Rd.GetOrdinal("WebSite");
                            if (!Rd.IsDBNull(_WebSiteCol))
                                Cust.WebSite = Rd[_WebSiteCol].ToString();

                            int _ConnectCustNameCol = Rd.GetOrdinal("ConnectCustName");
                            if (!Rd.IsDBNull(_ConnectCustNameCol))
                                Cust.ConnectCustName = Rd[_ConnectCustNameCol].ToString();


                            int _ConnectCustTelCol = Rd.GetOrdinal("ConnectCustTel");
                            if (!Rd.IsDBNull(_ConnectCustTelCol))
                                Cust.ConnectCustTel = Rd[_ConnectCustTelCol].ToString();

                            int _ConnectCustMobileCol = Rd.GetOrdinal("ConnectCustMobile");
                            if (!Rd.IsDBNull(_ConnectCustMobileCol))
                                Cust.ConnectCustMobile = Rd[_ConnectCustMobileCol].ToString();

                            int _MohlatTasviyehCol = Rd.GetOrdinal("MohlatTasviyeh");
                            if (!Rd.IsDBNull(_MohlatTasviyehCol))
                                Cust.MohlatTasviyeh = Convert.ToInt32(Rd[_MohlatTasviyehCol]);


                            int _EtebarCol = Rd.GetOrdinal("Etebar");
                            if (!Rd.IsDBNull(_EtebarCol))
                                Cust.Etebar = Convert.ToDecimal(Rd[_EtebarCol]);

                            int _FactOutOfEtebarCol = Rd.GetOrdinal("FactOutOfEtebar");
                            // Convert.ToBoolean accepts a SQL bit read as bool. It also accepts a
                            // numeric value, where any nonzero value becomes true, so the flag
                            // columns map the same way whichever of these types they hold.
                            if (!Rd.IsDBNull(_FactOutOfEtebarCol))
                                Cust.FactOutOfEtebar = Convert.ToBoolean(Rd[_FactOutOfEtebarCol]);

                            int _FirstBedBesCol = Rd.GetOrdinal("FirstBedBes");
                            if (!Rd.IsDBNull(_FirstBedBesCol))
                                Cust.FirstBedBes = Convert.ToDecimal(Rd[_FirstBedBesCol]);

                            int _IsActiveCol = Rd.GetOrdinal("IsActive");
                            if (!Rd.IsDBNull(_IsActiveCol))
                                Cust.IsActive = Convert.ToBoolean(Rd[_IsActiveCol]);

                            int _KharidCol = Rd.GetOrdinal("Kharid");
                            if (!Rd.IsDBNull(_KharidCol))
                                Cust.Kharid = Convert.ToBoolean(Rd[_KharidCol]);

                            int _ForooshCol = Rd.GetOrdinal("Foroosh");
                            if (!Rd.IsDBNull(_ForooshCol))
                                Cust.Foroosh = Convert.ToBoolean(Rd[_ForooshCol]);

                            int _PersonelCol = Rd.GetOrdinal("Personel");
                            if (!Rd.IsDBNull(_PersonelCol))
                                Cust.Personel = Convert.ToBoolean(Rd[_PersonelCol]);

                            int _VasetehCol = Rd.GetOrdinal("Vaseteh");
                            if (!Rd.IsDBNull(_VasetehCol))
                                Cust.Vaseteh = Convert.ToBoolean(Rd[_VasetehCol]);

                            int _PorsantCol = Rd.GetOrdinal("Porsant");
                            if (!Rd.IsDBNull(_PorsantCol))
                                Cust.Porsant = Convert.ToDecimal(Rd[_PorsantCol]);

                            int _InBlackListCol = Rd.GetOrdinal("InBlackList");
                            if (!Rd.IsDBNull(_InBlackListCol))
                                Cust.InBlackList = Convert.ToBoolean(Rd[_InBlackListCol]);


                            int _SellTypeIdCol = Rd.GetOrdinal("SellTypeId");
                            if (!Rd.IsDBNull(_SellTypeIdCol))
                                Cust.SellTypeId = Convert.ToInt32(Rd[_SellTypeIdCol]);

                            // Because the query wraps CodePosti in ISNULL(...,''), this DBNull
                            // test never skips, and a NULL CodePosti arrives as an empty string.
                            // Job below works the same way.
                            int _CodePostiCol = Rd.GetOrdinal("CodePosti");
                            if (!Rd.IsDBNull(_CodePostiCol))
                                Cust.CodePosti = Rd[_CodePostiCol].ToString();

                            int _JobCol = Rd.GetOrdinal("Job");
                            if (!Rd.IsDBNull(_JobCol))
                                Cust.Job = Rd[_JobCol].ToString();

                            // Latitude and Longitude are replaced by 0 in SQL when NULL, so a
                            // customer with no stored coordinates comes back with 0 for both
                            // rather than with the CustomerDATA default.
                            int _LatitudeCol = Rd.GetOrdinal("Latitude");
                            if (!Rd.IsDBNull(_LatitudeCol))
                                Cust.Latitude = Convert.ToDecimal(Rd[_LatitudeCol]);

                            int _LongitudeCol = Rd.GetOrdinal("Longitude");
                            if (!Rd.IsDBNull(_LongitudeCol))
                                Cust.Longitude = Convert.ToDecimal(Rd[_LongitudeCol]);

                        }
                    }
                    catch (Exception)
                    {
                        // Any exception inside the try, including the no-row case, replaces the
                        // partly filled object with null. The exception itself is discarded, so
                        // the caller cannot tell a missing customer from a failed query.
                        Cust = null;
                    }
                }
            }
            // Either a mapped customer or null. By this point the using blocks have already closed
            // the reader and the connection.
            return Cust;
        }
        #endregion

        #region FindAllCustomer
        /// <summary>
        /// Returns every customer that matches an optional filter, each with its balance from
        /// CustomerMandeh joined in. An empty or null Criteria returns all customers, because
        /// string concatenation treats null as empty. Unlike GetById, errors propagate to the
        /// caller, and an empty result is an empty list, not null.
        /// </summary>
        public List<CustomerDATA> FindAllCustomer(string Criteria)
        {
            List<CustomerDATA> Cust = new List<CustomerDATA>();

            using (SqlConnection Con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand Com = new SqlCommand())
                {
                    Com.Connection = Con;
                    Com.CommandType = System.Data.CommandType.Text;
                    // CustomerId is qualified with dbo.Customer because CustomerMandeh has a
                    // column of the same name, yet the reader still exposes it as "CustomerId".
                    // The LEFT OUTER JOIN keeps customers with no CustomerMandeh row, and ISNULL
                    // turns their missing Mandeh into 0. If CustomerMandeh held two rows for one
                    // customer, that customer would appear twice. With no ORDER BY, row order is
                    // whatever the server returns. The trailing "(1 = 1)" keeps the WHERE clause
                    // valid when nothing is appended.
                    Com.CommandText =
                        " SELECT     TOP (100) PERCENT dbo.Customer.CustomerId, CustomerCode , FirstName , LastName, FullName, Col_Code_Bed ,Moien_Code_Bed ," +
                        " Tafzili_Code_Bed, Col_Code_Bes ,Moien_Code_Bes, Tafzili_Code_Bes, Address , OfficeTel, OfficeMobile , "
                        + " Description, AliasName , EconomicCode , ContactDate , NationCode, FaxNo, Email, WebSite , ConnectCustName , ConnectCustTel ,"
                        + "ConnectCustMobile, MohlatTasviyeh ,Etebar, FactOutOfEtebar ,FirstBedBes, IsActive, Kharid ,Foroosh,Personel , Vaseteh ,Porsant, "
                        + "InBlackList, SellTypeId , "
                        + " ISNULL(CodePosti,'') AS CodePosti, ISNULL(Job,'') AS Job ,ISNULL(MasirId,0) AS MasirId,  " +
                        "  ISNULL(dbo.CustomerMandeh.Mandeh, 0) AS Mandeh, ISNULL(Latitude,0) AS Latitude,ISNULL(Longitude,0) AS Longitude" +
                        "  FROM         dbo.Customer " +
                        " LEFT OUTER JOIN " +
                        "   dbo.CustomerMandeh ON dbo.Customer.CustomerId = dbo.CustomerMandeh.CustomerId " +
                        " where (1 = 1) ";

                    // The fragment lands at the very end of the statement, so it must be empty or
                    // start with a connective, and it may carry an ORDER BY after its conditions,
                    // e.g. " AND IsActive = 1 ORDER BY FullName". It is sent as plain text, not as
                    // parameters. Column names that exist in both joined tables must be qualified
                    // in it.
                    Com.CommandText += Criteria;
                    Com.Parameters.Clear();

                    try
                    {
                        Con.Open();
                        using (SqlDataReader Rd = Com.ExecuteReader())
                        {
                            // Ordinals are resolved once, before the loop, because they are the
                            // same for every row. GetOrdinal reads only the result schema, so it
                            // works before the first Read and even when the result has no rows.
                            int _CustomerIdCol = Rd.GetOrdinal("CustomerId");

                            int _CustomerCodeCol = Rd.GetOrdinal("CustomerCode");

                            int _FirstNameCol = Rd.GetOrdinal("FirstName");

                            int _LastNameCol = Rd.GetOrdinal("LastName");

                            int _FullNameCol = Rd.GetOrdinal("FullName");

                            int _Col_Code_BedCol = Rd.GetOrdinal("Col_Code_Bed");

                            int _Moien_Code_BedCol = Rd.GetOrdinal("Moien_Code_Bed");

                            int _Tafzili_Code_BedCol = Rd.GetOrdinal("Tafzili_Code_Bed");

                            int _Col_Code_BesCol = Rd.GetOrdinal("Col_Code_Bes");

                            int _Moien_Code_BesCol = Rd.GetOrdinal("Moien_Code_Bes");

                            int _Tafzili_Code_BesCol = Rd.GetOrdinal("Tafzili_Code_Bes");

                            int _AddressCol = Rd.GetOrdinal("Address");

                            int _OfficeTelCol = Rd.GetOrdinal("OfficeTel");

                            int _OfficeMobileCol = Rd.GetOrdinal("OfficeMobile");

                            int _DescriptionCol = Rd.GetOrdinal("Description");

                            int _AliasNameCol = Rd.GetOrdinal("AliasName");

                            int _EconomicCodeCol = Rd.GetOrdinal("EconomicCode");

                            int _ContactDateCol = Rd.GetOrdinal("ContactDate");

                            int _NationCodeCol = Rd.GetOrdinal("NationCode");

                            int _FaxNoCol = Rd.GetOrdinal("FaxNo");

                            int _EmailCol = Rd.GetOrdinal("Email");
                            int _WebSiteCol = Rd.GetOrdinal("WebSite");

                            int _ConnectCustNameCol = Rd.GetOrdinal("ConnectCustName");

                            int _ConnectCustTelCol = Rd.GetOrdinal("ConnectCustTel");

                            int _ConnectCustMobileCol = Rd.GetOrdinal("ConnectCustMobile");

                            int _MohlatTasviyehCol = Rd.GetOrdinal("MohlatTasviyeh");

                            int _EtebarCol = Rd.GetOrdinal("Etebar");

                            int _FactOutOfEtebarCol = Rd.GetOrdinal("FactOutOfEtebar");

                            int _FirstBedBesCol = Rd.GetOrdinal("FirstBedBes");

                            int _IsActiveCol = Rd.GetOrdinal("IsActive");

                            int _KharidCol = Rd.GetOrdinal("Kharid");

                            int _ForooshCol = Rd.GetOrdinal("Foroosh");

                            int _PersonelCol = Rd.GetOrdinal("Personel");

                            int _VasetehCol = Rd.GetOrdinal("Vaseteh");

                            int _PorsantCol = Rd.GetOrdinal("Porsant");

                            int _InBlackListCol = Rd.GetOrdinal("InBlackList");

                            int _SellTypeIdCol = Rd.GetOrdinal("SellTypeId");

                            int _CodePostiCol = Rd.GetOrdinal("CodePosti");

                            int _JobCol = Rd.GetOrdinal("Job");

                            // MasirId and Mandeh are selected only here and in the visitor query
                            // below, not in GetById. Both are wrapped in ISNULL(...,0), so their
                            // DBNull checks in the loop never skip.
                            int _MasirIdCol = Rd.GetOrdinal("MasirId");

                            int _MandehCol = Rd.GetOrdinal("Mandeh");

                            int _LatitudeCol = Rd.GetOrdinal("Latitude");

                            int _LongitudeCol = Rd.GetOrdinal("Longitude");


                            // Read advances one row per pass and returns false after the last row.
                            // An empty result therefore skips the body entirely and leaves the
                            // list empty.
                            while (Rd.Read())
                            {
                                // Each row gets a fresh object. Reusing one instance would make
                                // every list entry point at the same, last-read data.
                                CustomerDATA Temp = new CustomerDATA();

                                if (!Rd.IsDBNull(_CustomerIdCol))
                                    Temp.CustomerId = Convert.ToInt32(Rd[_CustomerIdCol]);

                                if (!Rd.IsDBNull(_CustomerCodeCol))
                                    Temp.CustomerCode = Rd[_CustomerCodeCol].ToString();

                                if (!Rd.IsDBNull(_FirstNameCol))
                                    Temp.FirstName = Rd[_FirstNameCol].ToString();

                                if (!Rd.IsDBNull(_LastNameCol))
                                    Temp.LastName = Rd[_LastNameCol].ToString();

                                if (!Rd.IsDBNull(_FullNameCol))
                                    Temp.FullName = Rd[_FullNameCol].ToString();

                                if (!Rd.IsDBNull(_Col_Code_BedCol))
                                    Temp.Col_Code_Bed = Rd[_Col_Code_BedCol].ToString();

                                if (!Rd.IsDBNull(_Moien_Code_BedCol))
                                    Temp.Moien_Code_Bed = Rd[_Moien_Code_BedCol].ToString();

                                if (!Rd.IsDBNull(_Tafzili_Code_BedCol))
                                    Temp.Tafzili_Code_Bed = Rd[_Tafzili_Code_BedCol].ToString();

                                if (!Rd.IsDBNull(_Col_Code_BesCol))
                                    Temp.Col_Code_Bes = Rd[_Col_Code_BesCol].ToString();

                                if (!Rd.IsDBNull(_Moien_Code_BesCol))
                                    Temp.Moien_Code_Bes = Rd[_Moien_Code_BesCol].ToString();

                                if (!Rd.IsDBNull(_Tafzili_Code_BesCol))
                                    Temp.Tafzili_Code_Bes = Rd[_Tafzili_Code_BesCol].ToString();

                                if (!Rd.IsDBNull(_AddressCol))
                                    Temp.Address = Rd[_AddressCol].ToString();

                                if (!Rd.IsDBNull(_OfficeTelCol))
                                    Temp.OfficeTel = Rd[_OfficeTelCol].ToString();

                                if (!Rd.IsDBNull(_OfficeMobileCol))
                                    Temp.OfficeMobile = Rd[_OfficeMobileCol].ToString();

                                if (!Rd.IsDBNull(_DescriptionCol))
                                    Temp.Description = Rd[_DescriptionCol].ToString();

                                if (!Rd.IsDBNull(_AliasNameCol))
                                    Temp.AliasName = Rd[_AliasNameCol].ToString();

                                if (!Rd.IsDBNull(_EconomicCodeCol))
                                    Temp.EconomicCode = Rd[_EconomicCodeCol].ToString();

                                if (!Rd.IsDBNull(_ContactDateCol))
                                    Temp.ContactDate = Convert.ToDateTime(Rd[_ContactDateCol]);

                                if (!Rd.IsDBNull(_NationCodeCol))
                                    Temp.NationCode = Rd[_NationCodeCol].ToString();
                                if (!Rd.IsDBNull(_FaxNoCol))
                                    Temp.FaxNo = Rd[_FaxNoCol].ToString();

                                if (!Rd.IsDBNull(_EmailCol))
                                    Temp.Email = Rd[_EmailCol].ToString();

                                if (!Rd.IsDBNull(_WebSiteCol))
                                    Temp.WebSite = Rd[_WebSiteCol].ToString();

                                if (!Rd.IsDBNull(_ConnectCustNameCol))
                                    Temp.ConnectCustName = Rd[_ConnectCustNameCol].ToString();

                                if (!Rd.IsDBNull(_ConnectCustTelCol))
                                    Temp.ConnectCustTel = Rd[_ConnectCustTelCol].ToString();

                                if (!Rd.IsDBNull(_ConnectCustMobileCol))
                                    Temp.ConnectCustMobile = Rd[_ConnectCustMobileCol].ToString();

                                if (!Rd.IsDBNull(_MohlatTasviyehCol))
                                    Temp.MohlatTasviyeh = Convert.ToInt32(Rd[_MohlatTasviyehCol]);


                                if (!Rd.IsDBNull(_EtebarCol))
                                    Temp.Etebar = Convert.ToDecimal(Rd[_EtebarCol]);

                                if (!Rd.IsDBNull(_FactOutOfEtebarCol))
                                    Temp.FactOutOfEtebar = Convert.ToBoolean(Rd[_FactOutOfEtebarCol]);

                                if (!Rd.IsDBNull(_FirstBedBesCol))
                                    Temp.FirstBedBes = Convert.ToDecimal(Rd[_FirstBedBesCol]);

                                if (!Rd.IsDBNull(_IsActiveCol))
                                    Temp.IsActive = Convert.ToBoolean(Rd[_IsActiveCol]);

                                if (!Rd.IsDBNull(_KharidCol))
                                    Temp.Kharid = Convert.ToBoolean(Rd[_KharidCol]);

                                if (!Rd.IsDBNull(_ForooshCol))
                                    Temp.Foroosh = Convert.ToBoolean(Rd[_ForooshCol]);

                                if (!Rd.IsDBNull(_PersonelCol))
                                    Temp.Personel = Convert.ToBoolean(Rd[_PersonelCol]);

                                if (!Rd.IsDBNull(_VasetehCol))
                                    Temp.Vaseteh = Convert.ToBoolean(Rd[_VasetehCol]);

                                if (!Rd.IsDBNull(_PorsantCol))
                                    Temp.Porsant = Convert.ToDecimal(Rd[_PorsantCol]);

                                if (!Rd.IsDBNull(_InBlackListCol))
                                    Temp.InBlackList = Convert.ToBoolean(Rd[_InBlackListCol]);

                                if (!Rd.IsDBNull(_SellTypeIdCol))
                                    Temp.SellTypeId = Convert.ToInt32(Rd[_SellTypeIdCol]);

                                if (!Rd.IsDBNull(_CodePostiCol))
                                    Temp.CodePosti = Rd[_CodePostiCol].ToString();


                                if (!Rd.IsDBNull(_JobCol))
                                    Temp.Job = Rd[_JobCol].ToString();


                                if (!Rd.IsDBNull(_MasirIdCol))
                                    Temp.MasirId = Convert.ToInt32(Rd[_MasirIdCol]);

                                if (!Rd.IsDBNull(_MandehCol))
                                    Temp.Mandeh = Convert.ToDecimal(Rd[_MandehCol]);

                                if (!Rd.IsDBNull(_LatitudeCol))
                                    Temp.Latitude = Convert.ToDecimal(Rd[_LatitudeCol]);

                                if (!Rd.IsDBNull(_LongitudeCol))
                                    Temp.Longitude = Convert.ToDecimal(Rd[_LongitudeCol]);

                                // Entries are appended in the order the reader delivers rows, so
                                // list order equals server row order or whatever ORDER BY Criteria
                                // supplied.
                                Cust.Add(Temp);

                            }
                        }
                    }
                    catch (Exception)
                    {
                        // The bare throw keeps the original stack trace. The using blocks still
                        // dispose the reader, command and connection as the exception leaves, and
                        // the partly built list is lost.
                        throw;
                    }
                }
            }
            // Holds one entry per returned row, or none when nothing matched.
            return Cust;
        }
        #endregion

        #region FindAllCustomerOfVisitorInaDay
        /// <summary>
        /// Returns the customers scheduled for one visitor on one day. AndroidCustomerInWeek rows
        /// are filtered by VisitorId and DayIndex, their AndroidCustomerInWeekItems supply
        /// CustomerIds, and each CustomerId is joined to Customer and, when a row exists, to
        /// CustomerMandeh. A customer listed under several matching items or week rows appears once
        /// per listing. Errors propagate to the caller.
        /// </summary>
        public List<CustomerDATA> FindAllCustomerOfVisitorInaDay(int VisitorId, int DayIndex)
        {
            List<CustomerDATA> Cust = new List<CustomerDATA>();

            using (SqlConnection Con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand Com = new SqlCommand())
                {
                    Com.Connection = Con;
                    Com.CommandType = System.Data.CommandType.Text;
                    // Every column is table-qualified because CustomerId exists in several of the
                    // joined tables. Because of the inner joins, a week row with no items, or an
                    // item whose CustomerId has no Customer row, contributes nothing. The column
                    // list matches FindAllCustomer's, so a column added here also needs its own
                    // GetOrdinal and assignment below.
                    Com.CommandText =
                        " SELECT     dbo.Customer.CustomerId, dbo.Customer.CustomerCode, dbo.Customer.FirstName, dbo.Customer.LastName, " +
                        "        dbo.Customer.FullName, dbo.Customer.Col_Code_Bed, dbo.Customer.Moien_Code_Bed, dbo.Customer.Tafzili_Code_Bed, " +
                        "         dbo.Customer.Col_Code_Bes, dbo.Customer.Moien_Code_Bes, dbo.Customer.Tafzili_Code_Bes, dbo.Customer.Address, dbo.Customer.OfficeTel, " +
                        "         dbo.Customer.OfficeMobile, dbo.Customer.Description, dbo.Customer.AliasName, dbo.Customer.EconomicCode, dbo.Customer.ContactDate, " +
                        "         dbo.Customer.NationCode, dbo.Customer.FaxNo, dbo.Customer.Email, dbo.Customer.WebSite, dbo.Customer.ConnectCustName, " +
                        "         dbo.Customer.ConnectCustTel, dbo.Customer.ConnectCustMobile, dbo.Customer.MohlatTasviyeh, dbo.Customer.Etebar, " +
                        "         dbo.Customer.FactOutOfEtebar, dbo.Customer.FirstBedBes, dbo.Customer.IsActive, dbo.Customer.Kharid, dbo.Customer.Foroosh, " +
                        "         dbo.Customer.Personel, dbo.Customer.Vaseteh, dbo.Customer.Porsant, dbo.Customer.InBlackList, dbo.Customer.SellTypeId, " +
                        "         ISNULL(dbo.Customer.CodePosti, '') AS CodePosti, ISNULL(dbo.Customer.Job, '') AS Job, ISNULL(dbo.Customer.MasirId, 0) AS MasirId, " +
                        "         ISNULL(dbo.CustomerMandeh.Mandeh, 0) AS Mandeh, ISNULL(dbo.Customer.Latitude, 0) AS Latitude, ISNULL(dbo.Customer.Longitude, 0) " +
                        "         AS Longitude " +
                        "     FROM         dbo.AndroidCustomerInWeek INNER JOIN " +
                        "        dbo.AndroidCustomerInWeekItems ON " +
                        "         dbo.AndroidCustomerInWeek.AndroidCustomerInWeekId = dbo.AndroidCustomerInWeekItems.AndroidCustomerInWeekId INNER JOIN " +
                        "        dbo.Customer ON dbo.AndroidCustomerInWeekItems.CustomerId = dbo.Customer.CustomerId LEFT OUTER JOIN " +
                        "        dbo.CustomerMandeh ON dbo.Customer.CustomerId = dbo.CustomerMandeh.CustomerId " +
                        "      WHERE     (dbo.AndroidCustomerInWeek.VisitorId = @VisitorId) AND (dbo.AndroidCustomerInWeek.DayIndex = @DayIndex)";

                 
                    Com.Parameters.Clear();
                    // Both filter values are bound as int parameters. A VisitorId and DayIndex
                    // pair with no stored rows simply produces an empty list.
                    Com.Parameters.AddWithValue("@VisitorId", VisitorId);
                    Com.Parameters.AddWithValue("@DayIndex", DayIndex);

                    try
                    {
                        Con.Open();
                        using (SqlDataReader Rd = Com.ExecuteReader())
                        {
                            // As in FindAllCustomer, ordinals are fetched once from the schema.
                            // Any name missing from the SELECT list makes GetOrdinal throw
                            // IndexOutOfRangeException here, and the catch below passes it on to
                            // the caller.
                            int _CustomerIdCol = Rd.GetOrdinal("CustomerId");

                            int _CustomerCodeCol = Rd.GetOrdinal("CustomerCode");

                            int _FirstNameCol = Rd.GetOrdinal("FirstName");

                            int _LastNameCol = Rd.GetOrdinal("LastName");

                            int _FullNameCol = Rd.GetOrdinal("FullName");

                            int _Col_Code_BedCol = Rd.GetOrdinal("Col_Code_Bed");

                            int _Moien_Code_BedCol = Rd.GetOrdinal("Moien_Code_Bed");

                            int _Tafzili_Code_BedCol = Rd.GetOrdinal("Tafzili_Code_Bed");

                            int _Col_Code_BesCol = Rd.GetOrdinal("Col_Code_Bes");

                            int _Moien_Code_BesCol = Rd.GetOrdinal("Moien_Code_Bes");

                            int _Tafzili_Code_BesCol = Rd.GetOrdinal("Tafzili_Code_Bes");

                            int _AddressCol = Rd.GetOrdinal("Address");

                            int _OfficeTelCol = Rd.GetOrdinal("OfficeTel");

                            int _OfficeMobileCol = Rd.GetOrdinal("OfficeMobile");

                            int _DescriptionCol = Rd.GetOrdinal("Description");

                            int _AliasNameCol = Rd.GetOrdinal("AliasName");

                            int _EconomicCodeCol = Rd.GetOrdinal("EconomicCode");

                            int _ContactDateCol = Rd.GetOrdinal("ContactDate");

                            int _NationCodeCol = Rd.GetOrdinal("NationCode");

                            int _FaxNoCol = Rd.GetOrdinal("FaxNo");

                            int _EmailCol = Rd.GetOrdinal("Email");
                            int _WebSiteCol = Rd.GetOrdinal("WebSite");

                            int _ConnectCustNameCol = Rd.GetOrdinal("ConnectCustName");

                            int _ConnectCustTelCol = Rd.GetOrdinal("ConnectCustTel");

                            int _ConnectCustMobileCol = Rd.GetOrdinal("ConnectCustMobile");

                            int _MohlatTasviyehCol = Rd.GetOrdinal("MohlatTasviyeh");

                            int _EtebarCol = Rd.GetOrdinal("Etebar");

                            int _FactOutOfEtebarCol = Rd.GetOrdinal("FactOutOfEtebar");

                            int _FirstBedBesCol = Rd.GetOrdinal("FirstBedBes");

                            int _IsActiveCol = Rd.GetOrdinal("IsActive");

                            int _KharidCol = Rd.GetOrdinal("Kharid");

                            int _ForooshCol = Rd.GetOrdinal("Foroosh");

                            int _PersonelCol = Rd.GetOrdinal("Personel");

                            int _VasetehCol = Rd.GetOrdinal("Vaseteh");

                            int _PorsantCol = Rd.GetOrdinal("Porsant");

                            int _InBlackListCol = Rd.GetOrdinal("InBlackList");

                            int _SellTypeIdCol = Rd.GetOrdinal("SellTypeId");

                            int _CodePostiCol = Rd.GetOrdinal("CodePosti");

                            int _JobCol = Rd.GetOrdinal("Job");

                            int _MasirIdCol = Rd.GetOrdinal("MasirId");

                            int _MandehCol = Rd.GetOrdinal("Mandeh");

                            int _LatitudeCol = Rd.GetOrdinal("Latitude");

                            int _LongitudeCol = Rd.GetOrdinal("Longitude");


                            // One CustomerDATA is built per joined row. A schedule that lists the
                            // same customer twice therefore produces two separate, equal objects.
                            while (Rd.Read())
                            {
                                CustomerDATA Temp = new CustomerDATA();

                                if (!Rd.IsDBNull(_CustomerIdCol))
                                    Temp.CustomerId = Convert.ToInt32(Rd[_CustomerIdCol]);

                                if (!Rd.IsDBNull(_CustomerCodeCol))
                                    Temp.CustomerCode = Rd[_CustomerCodeCol].ToString();

                                if (!Rd.IsDBNull(_FirstNameCol))
                                    Temp.FirstName = Rd[_FirstNameCol].ToString();

                                if (!Rd.IsDBNull(_LastNameCol))
                                    Temp.LastName = Rd[_LastNameCol].ToString();

                                if (!Rd.IsDBNull(_FullNameCol))
                                    Temp.FullName = Rd[_FullNameCol].ToString();

                                if (!Rd.IsDBNull(_Col_Code_BedCol))
                                    Temp.Col_Code_Bed = Rd[_Col_Code_BedCol].ToString();

                                if (!Rd.IsDBNull(_Moien_Code_BedCol))
                                    Temp.Moien_Code_Bed = Rd[_Moien_Code_BedCol].ToString();

                                if (!Rd.IsDBNull(_Tafzili_Code_BedCol))
                                    Temp.Tafzili_Code_Bed = Rd[_Tafzili_Code_BedCol].ToString();

                                if (!Rd.IsDBNull(_Col_Code_BesCol))
                                    Temp.Col_Code_Bes = Rd[_Col_Code_BesCol].ToString();

                                if (!Rd.IsDBNull(_Moien_Code_BesCol))
                                    Temp.Moien_Code_Bes = Rd[_Moien_Code_BesCol].ToString();

                                if (!Rd.IsDBNull(_Tafzili_Code_BesCol))
                                    Temp.Tafzili_Code_Bes = Rd[_Tafzili_Code_BesCol].ToString();

                                if (!Rd.IsDBNull(_AddressCol))
                                    Temp.Address = Rd[_AddressCol].ToString();

                                if (!Rd.IsDBNull(_OfficeTelCol))
                                    Temp.OfficeTel = Rd[_OfficeTelCol].ToString();

                                if (!Rd.IsDBNull(_OfficeMobileCol))
                                    Temp.OfficeMobile = Rd[_OfficeMobileCol].ToString();

                                if (!Rd.IsDBNull(_DescriptionCol))
                                    Temp.Description = Rd[_DescriptionCol].ToString();

                                if (!Rd.IsDBNull(_AliasNameCol))
                                    Temp.AliasName = Rd[_AliasNameCol].ToString();

                                if (!Rd.IsDBNull(_EconomicCodeCol))
                                    Temp.EconomicCode = Rd[_EconomicCodeCol].ToString();

                                if (!Rd.IsDBNull(_ContactDateCol))
                                    Temp.ContactDate = Convert.ToDateTime(Rd[_ContactDateCol]);

                                if (!Rd.IsDBNull(_NationCodeCol))
                                    Temp.NationCode = Rd[_NationCodeCol].ToString();
                                if (!Rd.IsDBNull(_FaxNoCol))
                                    Temp.FaxNo = Rd[_FaxNoCol].ToString();

                                if (!Rd.IsDBNull(_EmailCol))
                                    Temp.Email = Rd[_EmailCol].ToString();

                                if (!Rd.IsDBNull(_WebSiteCol))
                                    Temp.WebSite = Rd[_WebSiteCol].ToString();

                                if (!Rd.IsDBNull(_ConnectCustNameCol))
                                    Temp.ConnectCustName = Rd[_ConnectCustNameCol].ToString();

                                if (!Rd.IsDBNull(_ConnectCustTelCol))
                                    Temp.ConnectCustTel = Rd[_ConnectCustTelCol].ToString();

                                if (!Rd.IsDBNull(_ConnectCustMobileCol))
                                    Temp.ConnectCustMobile = Rd[_ConnectCustMobileCol].ToString();

                                if (!Rd.IsDBNull(_MohlatTasviyehCol))
                                    Temp.MohlatTasviyeh = Convert.ToInt32(Rd[_MohlatTasviyehCol]);


                                if (!Rd.IsDBNull(_EtebarCol))
                                    Temp.Etebar = Convert.ToDecimal(Rd[_EtebarCol]);

                                if (!Rd.IsDBNull(_FactOutOfEtebarCol))
                                    Temp.FactOutOfEtebar = Convert.ToBoolean(Rd[_FactOutOfEtebarCol]);

                                if (!Rd.IsDBNull(_FirstBedBesCol))
                                    Temp.FirstBedBes = Convert.ToDecimal(Rd[_FirstBedBesCol]);

                                if (!Rd.IsDBNull(_IsActiveCol))
                                    Temp.IsActive = Convert.ToBoolean(Rd[_IsActiveCol]);

                                if (!Rd.IsDBNull(_KharidCol))
                                    Temp.Kharid = Convert.ToBoolean(Rd[_KharidCol]);

                                if (!Rd.IsDBNull(_ForooshCol))
                                    Temp.Foroosh = Convert.ToBoolean(Rd[_ForooshCol]);

                                if (!Rd.IsDBNull(_PersonelCol))
                                    Temp.Personel = Convert.ToBoolean(Rd[_PersonelCol]);

                                if (!Rd.IsDBNull(_VasetehCol))
                                    Temp.Vaseteh = Convert.ToBoolean(Rd[_VasetehCol]);

                                if (!Rd.IsDBNull(_PorsantCol))
                                    Temp.Porsant = Convert.ToDecimal(Rd[_PorsantCol]);

                                if (!Rd.IsDBNull(_InBlackListCol))
                                    Temp.InBlackList = Convert.ToBoolean(Rd[_InBlackListCol]);

                                if (!Rd.IsDBNull(_SellTypeIdCol))
                                    Temp.SellTypeId = Convert.ToInt32(Rd[_SellTypeIdCol]);

                                if (!Rd.IsDBNull(_CodePostiCol))
                                    Temp.CodePosti = Rd[_CodePostiCol].ToString();


                                if (!Rd.IsDBNull(_JobCol))
                                    Temp.Job = Rd[_JobCol].ToString();


                                // MasirId comes from Customer and arrives as 0 when stored as
                                // NULL, because of the ISNULL in the query. Mandeh below is 0 when
                                // no CustomerMandeh row joined.
                                if (!Rd.IsDBNull(_MasirIdCol))
                                    Temp.MasirId = Convert.ToInt32(Rd[_MasirIdCol]);

                                if (!Rd.IsDBNull(_MandehCol))
                                    Temp.Mandeh = Convert.ToDecimal(Rd[_MandehCol]);

                                if (!Rd.IsDBNull(_LatitudeCol))
                                    Temp.Latitude = Convert.ToDecimal(Rd[_LatitudeCol]);

                                if (!Rd.IsDBNull(_LongitudeCol))
                                    Temp.Longitude = Convert.ToDecimal(Rd[_LongitudeCol]);

                                // Appended in server row order. The query has no ORDER BY, so that
                                // order carries no meaning.
                                Cust.Add(Temp);

                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Rethrows with the original stack trace after the using blocks release
                        // the connection. The partly built list is discarded.
                        throw;
                    }
                }
            }
            // An empty list means no customers are scheduled for that visitor and day.
            return Cust;
        }
        #endregion

        #region GetCustomerFullNameById
        /// <summary>
        /// Returns only FullName for a customer id. An unknown id, a NULL FullName and any database
        /// error all yield the empty string, so callers cannot tell those cases apart.
        /// </summary>
        public string GetCustomerFullNameById(int CustomerId)
        {
            string CustName = "";
            using (SqlConnection Con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand Com = new SqlCommand())
                {
                    Com.Connection = Con;
                    Com.CommandType = System.Data.CommandType.Text;
                    Com.CommandText =
                        " SELECT     FullName " +
                        "FROM         dbo.Customer  " +
                        "Where CustomerId=@CustomerId";
                    Com.Parameters.Clear();
                    Com.Parameters.AddWithValue("@CustomerId", CustomerId);

                    try
                    {
                        Con.Open();
                        using (SqlDataReader Rd = Com.ExecuteReader())
                        {
                            // When no row matches, Read returns false and the IsDBNull call below
                            // throws. The empty catch absorbs that, and CustName stays at its
                            // initial empty string.
                            Rd.Read();

                            int _FullNameCol = Rd.GetOrdinal("FullName");
                            if (!Rd.IsDBNull(_FullNameCol))
                                CustName = Rd[_FullNameCol].ToString();

                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            return CustName;
        }
        #endregion

        #region RetMandehBesBed
        /// <summary>
        /// Returns the Mandeh value stored in CustomerMandeh for one customer, or 0 when the
        /// customer has no row there or the value is NULL. It reads that stored value rather than
        /// summing SanadDetail lines the way Customer_BedBesMandeh does. Connection and SQL errors
        /// are rethrown.
        /// </summary>
        public decimal RetMandehHesab(int Customer_Id)
        {
            decimal ret_mandeh = 0;
            using (SqlConnection Con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand Com = new SqlCommand())
                {
                    Com.Connection = Con;
                    Com.CommandType = CommandType.Text;
                    Com.CommandText =
                        " SELECT     CustomerId, SumBed, SumBes, Mandeh " +
                        "  FROM         CustomerMandeh " +
                        "   where CustomerId=@CustomerId";

                    Com.Parameters.Clear();

                    Com.Parameters.AddWithValue("@CustomerId", Customer_Id);


                    try
                    {
                        Con.Open();
                        using (SqlDataReader Rd = Com.ExecuteReader())
                        {
                            // The result of Read is not used here. HasRows, tested below, decides
                            // whether a row exists.
                            Rd.Read();
                            int _MandehCol = Rd.GetOrdinal("Mandeh");

                            // The order of the && matters. HasRows is tested first, so IsDBNull,
                            // which throws when there is no current row, is never reached for an
                            // unknown customer. GetOrdinal above works even without a row because
                            // it only consults the schema.
                            if (Rd.HasRows && !Rd.IsDBNull(_MandehCol))
                                ret_mandeh = Convert.ToDecimal(Rd[_MandehCol]);

                        }
                    }
                    catch (Exception)
                    {
                        // Rethrows unchanged. The using blocks still close the reader and the
                        // connection first.
                        throw;
                    }
                }
            }
            return ret_mandeh;
        }
        #endregion

        #region UpdateLatLng
        /// <summary>
        /// Overwrites Latitude and Longitude of one customer. All three values are bound as
        /// parameters, and the coordinates are typed as decimal from the arguments. The
        /// affected-row count is ignored, so an id that matches no row changes nothing and raises
        /// no error.
        /// </summary>
        public void UpdateLatLng(int CustomerId, decimal Latitude, decimal Longitude)
        {
            using (SqlConnection Con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand Com = new SqlCommand())
                {
                    Com.Connection = Con;
                    Com.CommandType = CommandType.Text;
                    Com.CommandText = "update Customer set Latitude=@Latitude,Longitude=@Longitude " +
                        "where CustomerId=@CustomerId";




                    Com.Parameters.Clear();

                    Com.Parameters.AddWithValue("@Latitude", Latitude);
                    Com.Parameters.AddWithValue("@Longitude", Longitude);
                    Com.Parameters.AddWithValue("@CustomerId", CustomerId);



                    try
                    {
                        Con.Open();
                        // A single UPDATE statement, so both coordinates change together or
                        // neither does, even without an explicit transaction.
                        Com.ExecuteNonQuery();

                    }
                    catch (Exception)
                    {
                        // Any failure, such as being unable to open the connection or the
                        // statement failing, reaches the caller with its original stack trace.
                        throw;
                    }
                }
            }
        }
        #endregion

        #region Customer_BedBesMandeh
        /// <summary>
        /// Sums accounting lines in SanadDetail that carry one of the customer's account code
        /// triples, and returns one aggregate chosen by myField: "SumBed", "SumBes" or "Mandeh",
        /// where Mandeh is SumBed minus SumBes. Only lines whose Sanad has StatusId = 1 count.
        /// Criteria is inserted after the CustomerId test and before GROUP BY, so it must be empty
        /// or begin with AND. A failure, an unknown myField or no matching line all return 0.
        /// </summary>
        public decimal Customer_BedBesMandeh(int CustomerId, string myField, string Criteria)
        {
            decimal result = 0;
            using (SqlConnection Con = new SqlConnection(_ConSTR))
            {
                using (SqlCommand Com = new SqlCommand())
                {
                    Com.Connection = Con;
                    Com.CommandType = CommandType.Text;
                    // The derived table lists each customer twice, once with its Bed codes and
                    // once with its Bes codes. A triple is kept only when its Col and Moien codes
                    // are neither empty nor NULL. UNION removes duplicates, so identical triples
                    // match their lines once, not twice. Two customers sharing a triple both sum
                    // the same lines. ISNULL inside SUM treats a missing Bed or Bes as 0. Example:
                    // lines with Bed 500/Bes 0 and Bed 0/Bes 200 give SumBed 500, SumBes 200 and
                    // Mandeh 300.
                    Com.CommandText =
                        "SELECT     TOP (100) PERCENT cust.CustomerId, SUM(ISNULL(sd.Bed, 0)) AS SumBed, SUM(ISNULL(sd.Bes, 0)) " +
                        "                      AS SumBes, SUM(ISNULL(sd.Bed, 0) " +
                        "                      - ISNULL(sd.Bes, 0)) AS Mandeh " +
                        " FROM         dbo.SanadDetail AS sd INNER JOIN " +
                        "                          (SELECT     CustomerId, Col_Code_Bed AS Col_Code, Moien_Code_Bed AS Moien_Code, Tafzili_Code_Bed AS Tafzili_Code " +
                        "                            FROM         dbo.Customer " +
                        "                            WHERE     (Col_Code_Bed <> '') AND (Moien_Code_Bed <> '') " +
                        "              UNION " +
                        "                             SELECT     CustomerId, Col_Code_Bes AS Col_Code, Moien_Code_Bes AS Moien_Code, Tafzili_Code_Bes AS Tafzili_Code " +
                        "                            FROM         dbo.Customer AS Customer_1 " +
                        "                            WHERE     (Col_Code_Bes <> '') AND (Moien_Code_Bes <> '')) AS cust ON cust.Col_Code = sd.Col_Code AND " +
                        "                      cust.Moien_Code = sd.Moien_Code AND cust.Tafzili_Code = sd.Tafzili_Code INNER JOIN " +
                        "                      dbo.Sanad ON sd.SanadId = dbo.Sanad.SanadId " +
                        " WHERE     (dbo.Sanad.StatusId = 1) AND (CustomerId=@CustomerId) " + Criteria + " GROUP BY cust.CustomerId " +
                        " ORDER BY cust.CustomerId ";

                    Com.Parameters.Clear();

                    // Only CustomerId is a parameter. Criteria is part of the SQL text built
                    // above.
                    Com.Parameters.AddWithValue("@CustomerId", CustomerId);



                    try
                    {
                        Con.Open();
                        using (SqlDataReader Rd = Com.ExecuteReader())
                        {
                            // Grouping by the single CustomerId yields at most one row. With no
                            // matching lines there is no row, Read returns false, and the IsDBNull
                            // call below throws, which the catch turns into 0.
                            Rd.Read();

                            // myField names the column to return. A name not in the SELECT list,
                            // meaning anything other than CustomerId, SumBed, SumBes or Mandeh,
                            // makes GetOrdinal throw IndexOutOfRangeException, which also ends as
                            // 0.
                            int _MyField = Rd.GetOrdinal(myField);

                            if (!Rd.IsDBNull(_MyField))
                                result = Convert.ToDecimal(Rd[_MyField]);

                        }
                    }
                    catch (Exception)
                    {
                        // A zero from here cannot be told apart from a real zero balance, so a bad
                        // myField, a bad Criteria fragment, a missing customer and a connection
                        // failure all look like an empty account.
                        result = 0;
                    }
                }
            }
            return result;
        }
        #endregion

    }
}
