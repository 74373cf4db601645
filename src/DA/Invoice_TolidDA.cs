/*
 * Records Invoice_Tolid documents in SQL Server and applies their stock, price and Sanad side
 * effects. MaxInvoiceTolidNumber asks a stored procedure for a number for one InvoiceType on its
 * own connection. Insert opens one connection and one transaction and writes the header. It then
 * hands its single SqlCommand to the other DA classes in turn: item rows, Product_Anbar stock
 * changes, purchase prices, a Sanad with details, Hazineh rows and the SanadId link. All of these
 * commit or roll back together. Each helper overwrites the command's type, text and parameters, so
 * the steps run strictly one after another.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace BridaRel.DA
{
    public class Invoice_TolidDA
    {

        /// <summary>
        /// Connection string read once per instance; only the methods that open their own
        /// SqlConnection use it, while UpdateTolidSanadId works on the caller's command instead.
        /// </summary>
        private string _ConSTR;

        /// <summary>
        /// Reads the "MyConstring" entry from configuration; if no such entry exists the indexer
        /// returns null and this constructor throws before any query can run.
        /// </summary>
        public Invoice_TolidDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// Runs RETURN_MAX_InvoiceTolidNumber for the given type on a fresh connection, outside any
        /// transaction, so its answer does not see uncommitted inserts from Insert.
        /// </summary>
        public int MaxInvoiceTolidNumber(char Invoice_Type)
        {
            int lResult = 0;
            using (SqlConnection myConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand myCommand = new SqlCommand())
                {
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.StoredProcedure;
                    myCommand.CommandText = "RETURN_MAX_InvoiceTolidNumber";

                    myCommand.Parameters.Clear();
                    myCommand.Parameters.AddWithValue("@InvoiceType", Invoice_Type);
                    try
                    {
                        myConnection.Open();
                        Object lValue = myCommand.ExecuteScalar();
                        // Convert.ToString turns both null (no row returned) and DBNull (a NULL
                        // result) into an empty string, so this one test maps both to 1; any other
                        // scalar is converted as is, e.g. 57 gives 57.
                        if (Convert.ToString(lValue) == "")
                        {
                            lResult = 1;
                        }
                        else
                        {
                            lResult = Convert.ToInt32(lValue);
                        }
                    }
                    catch (Exception e)
                    {
                        throw;
                    }
                }

            }
            return lResult;
        }


       

        /// <summary>
        /// Returns the new Invoice_TolidId produced by InsertToInvoice_Tolid. Header parameters are
        /// bound before the connection opens; every write from the header insert to the final stock
        /// update runs in one transaction, and any exception rolls it back and reaches the caller
        /// unchanged.
        /// </summary>
        public int Insert(BridaRel.DATA.Invoice_TolidDATA InvoiceTolid_Data)
        {
            int lResult = 0;
            // Created before the transaction, but its Insert only uses the theCommand passed to
            // it, so its rows join this transaction.
            Invoice_TolidHazinehSarfaslDA InvoiceTolidHazinehSarfasl_DA = new Invoice_TolidHazinehSarfaslDA();

            using (SqlConnection myConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = myConnection;
                    theCommand.CommandType = CommandType.StoredProcedure;
                    theCommand.CommandText = "InsertToInvoice_Tolid";

                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@AnbarId", InvoiceTolid_Data.AnbarId);
                    theCommand.Parameters.AddWithValue("@ProductId", InvoiceTolid_Data.ProductId);
                    theCommand.Parameters.AddWithValue("@ProductCode", InvoiceTolid_Data.ProductCode);
                    theCommand.Parameters.AddWithValue("@UOMId", InvoiceTolid_Data.UOMId);
                    theCommand.Parameters.AddWithValue("@InvoiceType", InvoiceTolid_Data.InvoiceType);
                    theCommand.Parameters.AddWithValue("@InvoiceNumber", InvoiceTolid_Data.InvoiceNumber);
                    theCommand.Parameters.AddWithValue("@InvoiceDate", InvoiceTolid_Data.InvoiceDate);
                    theCommand.Parameters.AddWithValue("@InvoiceTime", InvoiceTolid_Data.InvoiceTime);

                    theCommand.Parameters.AddWithValue("@Few", InvoiceTolid_Data.Few);
                    theCommand.Parameters.AddWithValue("@Price", InvoiceTolid_Data.Price);
                    theCommand.Parameters.AddWithValue("@Comment", InvoiceTolid_Data.Comment);
                    theCommand.Parameters.AddWithValue("@UserId", InvoiceTolid_Data.UserId);
                    theCommand.Parameters.AddWithValue("@TolidFormulaId",InvoiceTolid_Data.TolidFormulaId);
                    try
                    {
                        myConnection.Open();
                        // Assigning the transaction to the shared command makes every helper that
                        // receives theCommand run inside it, so a failure at any step undoes all
                        // earlier steps.
                        using (SqlTransaction trans = myConnection.BeginTransaction())
                        {
                            theCommand.Transaction = trans;
                            try
                            {
                                Object lValue = theCommand.ExecuteScalar();
                                lResult = 0;
                                // A null scalar leaves the id at 0, and the items and Hazineh rows
                                // below are then stamped with 0; a DBNull value makes
                                // Convert.ToInt32 throw, which rolls everything back.
                                if (lValue != null) lResult = Convert.ToInt32(lValue);

                                Invoice_TolidItemDA ItemDA = new Invoice_TolidItemDA();
                                ProductDA Product_DA = new ProductDA();
                                Product_AnbarDA Product_Anbar_DA = new Product_AnbarDA();

                                Pro_UOMDA Pro_UOM_DA = new Pro_UOMDA();
                                BridaRel.DATA.Pro_UOMDATA theProConversion;

                                UOMDA UOM_DA = new UOMDA();


                                AnbarDA Anbar_DA = new AnbarDA();


                                //============== Item ===================
                                decimal lConvertionFactor;
                                  
                                lConvertionFactor = 0;


                                SoftwareSettingDA Setting_DA = new SoftwareSettingDA();
                                    
                                // For each item: stamp it with the header id, insert it, then
                                // adjust stock in base units using Few times the factor of the
                                // item's UOM, e.g. Few 3 in a UOM with factor 12 moves 36 units.
                                for (int i = 0; i < InvoiceTolid_Data.TheInvoice_TolidItem.Count; i++)
                                {

                                    InvoiceTolid_Data.TheInvoice_TolidItem[i].Invoice_TolidId = lResult;
                                    ItemDA.Insert(InvoiceTolid_Data.TheInvoice_TolidItem[i], theCommand);


                                    // GetByProductId_UOMId is called without theCommand; a result
                                    // whose Pro_UOMId is 0 is treated as a factor of 1, so the
                                    // item's Few is used unchanged.
                                    theProConversion = Pro_UOM_DA.GetByProductId_UOMId(InvoiceTolid_Data.TheInvoice_TolidItem[i].ProductId, InvoiceTolid_Data.TheInvoice_TolidItem[i].UOMId);

                                
                                    if (theProConversion.Pro_UOMId == 0) lConvertionFactor = 1;
                                    else lConvertionFactor = theProConversion.ConvertionFactor;
                                    // Only 'T' and 'J' change item stock; any other InvoiceType
                                    // inserts the items with no stock change. Items whose Model
                                    // equals the "#*Not_Article*#" marker are skipped in both
                                    // branches.
                                    switch (InvoiceTolid_Data.InvoiceType)
                                    {
                                        // 'T' takes each component out of the stock of its own
                                        // item AnbarId, not the header AnbarId.
                                        case 'T': 

                                            if (InvoiceTolid_Data.TheInvoice_TolidItem[i].Model != "#*Not_Article*#")
                                            {
                                                Product_Anbar_DA.UpdateExistMinus(InvoiceTolid_Data.TheInvoice_TolidItem[i].AnbarId, InvoiceTolid_Data.TheInvoice_TolidItem[i].ProductId, InvoiceTolid_Data.TheInvoice_TolidItem[i].Few * lConvertionFactor, theCommand);
                                            }
                                            break; //============ T
                                        // 'J' puts each component back and also overwrites its
                                        // product's PurchasePrice with AvePurchasePrice times
                                        // FewInUOM, e.g. 2.5 × 12 = 30.
                                        case 'J': 

                                            if (InvoiceTolid_Data.TheInvoice_TolidItem[i].Model != "#*Not_Article*#")
                                            {
                                                Product_Anbar_DA.UpdateExistPlus(InvoiceTolid_Data.TheInvoice_TolidItem[i].AnbarId, InvoiceTolid_Data.TheInvoice_TolidItem[i].ProductId, InvoiceTolid_Data.TheInvoice_TolidItem[i].Few * lConvertionFactor, theCommand);
                                                Product_DA.UpdatePurchasePrice(InvoiceTolid_Data.TheInvoice_TolidItem[i].ProductId, InvoiceTolid_Data.TheInvoice_TolidItem[i].AvePurchasePrice * InvoiceTolid_Data.TheInvoice_TolidItem[i].FewInUOM, theCommand);
                                            }
                                            break; //============ J
                                    }
                                    
                                }

                                // SANAD                                
                                decimal HazinehTamamShodSodoorSanad;
                                HazinehTamamShodSodoorSanad =0;


                                Int32 SanadId=0;
                                // The Sanad and the Hazineh rows are written only when at least
                                // one Hazineh line exists; with none, SanadId stays 0 and
                                // UpdateTolidSanadId is never called.
                                if (InvoiceTolid_Data.TheInvoice_TolidHazinehSarfasl.Count>0)
                                {
                                    
                                    // HazinehTamamShodSodoorSanad ends up as the sum of
                                    // HazinehValue over all lines, a per-unit amount that is
                                    // multiplied by the header Few below.
                                    for (int i = 0; i < InvoiceTolid_Data.TheInvoice_TolidHazinehSarfasl.Count; i++)
                                    {
                                        HazinehTamamShodSodoorSanad+=InvoiceTolid_Data.TheInvoice_TolidHazinehSarfasl[i].HazinehValue;
                                    }

                                    //============== Details 

                                    string theComment = "";
                                    // The prefix depends on type: 'T' gets one prefix and every
                                    // other type the other; the product name and the header Few
                                    // are then appended, and the same text labels the Sanad and
                                    // each detail line.
                                    if (InvoiceTolid_Data.InvoiceType=='T') theComment="تولید شماره " + InvoiceTolid_Data.InvoiceNumber.ToString();
                                    else theComment="تجزیه شماره " + InvoiceTolid_Data.InvoiceNumber.ToString();
                                    theComment = theComment+ " کالای " + InvoiceTolid_Data.ProductName;
                                    theComment = theComment+ " به تعداد " + InvoiceTolid_Data.Few.ToString();


                                    SanadDA San_DA = new SanadDA();
                                    BridaRel.DATA.SanadDATA San_Data = new BridaRel.DATA.SanadDATA();

                                    San_Data.SanadDate = InvoiceTolid_Data.InvoiceDate;
                                    San_Data.SanadTime = InvoiceTolid_Data.InvoiceTime;
                                
                                    // Both numbers come from SanadDA calls that take no command,
                                    // so they run outside this transaction; SanadNumber1 depends
                                    // on the date and SanadNumber2 on SanadNumber1.
                                    San_Data.SanadNumber1 = San_DA.RetMaxSanadNumber1(San_Data.SanadDate);
                                    San_Data.SanadNumber2 = San_DA.RetMaxSanadNumber2(San_Data.SanadNumber1);

                                    San_Data.SaveFromAuto = false;
                                    San_Data.SaveFromInvoice = false;
                                    San_Data.UserId = InvoiceTolid_Data.UserId;
                                    San_Data.StatusId = 1;
                                    San_Data.End_Save = false;

                                    San_Data.Comment = theComment + " " + InvoiceTolid_Data.Comment;


                                    BridaRel.DATA.SanadDetailsDATA SanadDetails_Data;
                                    //Bed  Kala 

                                    SanadDetails_Data = new BridaRel.DATA.SanadDetailsDATA();

                                    SanadDetails_Data.Col_Code = "503";

                                    SanadDetails_Data.Moien_Code = "";   

                                    SanadDetails_Data.Tafzili_Code = "";

                                    // Bed is Few times the Hazineh total, and each Bes line below
                                    // is Few times one HazinehValue, so the lines balance: Few 10
                                    // with values 2 and 3 gives Bed 50 against Bes 20 and 30.
                                    SanadDetails_Data.Bed = InvoiceTolid_Data.Few * HazinehTamamShodSodoorSanad;
                                    SanadDetails_Data.Bes = 0;

                                    SanadDetails_Data.CommentLine = theComment;

                                    SanadDetails_Data.TypeLine = "";
                                    San_Data.SanadDetails.Add(SanadDetails_Data);
                                    // One Bes line per Hazineh entry, posted to the Col, Moien and
                                    // Tafzili codes of that entry's TheSarfasl.
                                    for (int i = 0; i < InvoiceTolid_Data.TheInvoice_TolidHazinehSarfasl.Count; i++)
                                    {
                                        SanadDetails_Data = new BridaRel.DATA.SanadDetailsDATA();

                                        SanadDetails_Data.Col_Code = InvoiceTolid_Data.TheInvoice_TolidHazinehSarfasl[i].TheSarfasl.Col_Code;
                                        SanadDetails_Data.Moien_Code = InvoiceTolid_Data.TheInvoice_TolidHazinehSarfasl[i].TheSarfasl.Moien_Code;                                     
                                        SanadDetails_Data.Tafzili_Code = InvoiceTolid_Data.TheInvoice_TolidHazinehSarfasl[i].TheSarfasl.Tafzili_Code;

                                        SanadDetails_Data.Bed = 0;
                                        SanadDetails_Data.Bes = InvoiceTolid_Data.Few * InvoiceTolid_Data.TheInvoice_TolidHazinehSarfasl[i].HazinehValue;

                                        SanadDetails_Data.CommentLine = theComment;


                                        SanadDetails_Data.TypeLine = "";
                                        San_Data.SanadDetails.Add(SanadDetails_Data);
                                    }


                                    // San_DA.Insert receives theCommand, so it runs in this
                                    // transaction; its return value becomes the SanadId written
                                    // onto the header below.
                                    SanadId = San_DA.Insert(San_Data, theCommand);

                                    //============== Update Invoice_Tolid Set SanadId =@SanadId
                                    for (int i = 0; i < InvoiceTolid_Data.TheInvoice_TolidHazinehSarfasl.Count; i++)
                                    {
                                        // The Hazineh rows are stamped with the header id and
                                        // inserted only after the Sanad has been written.
                                        InvoiceTolid_Data.TheInvoice_TolidHazinehSarfasl[i].Invoice_TolidId = lResult;
                                        InvoiceTolidHazinehSarfasl_DA.Insert(InvoiceTolid_Data.TheInvoice_TolidHazinehSarfasl[i], theCommand);
                                    }
                                    // Runs last in this block because it needs both the header id
                                    // and the SanadId returned above.
                                    UpdateTolidSanadId(lResult, SanadId, theCommand);
                                }



                                //=============== Update Product
                                if (InvoiceTolid_Data.InvoiceType == 'T')
                                {
                                    TolidFormulaDA Tolid_DA = new TolidFormulaDA();

                                    //================ Anbar
                                    if (InvoiceTolid_Data.Model != "#*Not_Article*#")
                                    {
                                        // For 'T' the finished product's stock in the header
                                        // AnbarId grows by the header Few with no UOM conversion,
                                        // and its PurchasePrice is set to the header Price.
                                        Product_Anbar_DA.UpdateExistPlus(InvoiceTolid_Data.AnbarId, InvoiceTolid_Data.ProductId, InvoiceTolid_Data.Few, theCommand);

                                    }
                                    //================ Price
                                    if (InvoiceTolid_Data.Model != "#*Not_Article*#")
                                    {
                                        Product_DA.UpdatePurchasePrice(InvoiceTolid_Data.ProductId, InvoiceTolid_Data.Price, theCommand);


                                    }

                                }
                                else
                                {
                                    // Every type other than 'T', including 'J', takes the header
                                    // Few out of the header product's stock.
                                    if (InvoiceTolid_Data.Model != "#*Not_Article*#")
                                    {
                                        Product_Anbar_DA.UpdateExistMinus(InvoiceTolid_Data.AnbarId, InvoiceTolid_Data.ProductId, InvoiceTolid_Data.Few, theCommand);

                                    }
                                }




                                // Commit only after every step has succeeded; the catch below
                                // rolls back and rethrows the same exception.
                                trans.Commit();


                            }
                            catch (Exception e)
                            {
                                trans.Rollback();
                                throw;
                            }
                        }



                    }
                    catch (Exception e)
                    {
                        // This outer catch also receives failures of Open or BeginTransaction,
                        // which happen before any transaction exists, and rethrows them unchanged.
                        throw;
                    }
                }
            }
            return lResult;

            
        }

        /// <summary>
        /// Sets SanadId on the header row through the caller's command, so it joins the open
        /// transaction. CommandType is switched back to Text because an earlier user of the command
        /// may have left it as StoredProcedure, and Parameters.Clear drops the previous step's
        /// parameters.
        /// </summary>
        private void UpdateTolidSanadId(int Invoice_TolidId, int SanadId, SqlCommand theCommand)
        {
                  
                theCommand.CommandType = CommandType.Text;
                theCommand.CommandText = "Update Invoice_Tolid  SET SanadId=@SanadId where Invoice_TolidId=@Invoice_TolidId ";

                theCommand.Parameters.Clear();
                theCommand.Parameters.AddWithValue("@Invoice_TolidId", Invoice_TolidId);
                theCommand.Parameters.AddWithValue("@SanadId",SanadId);
                theCommand.ExecuteNonQuery();

        }

    }


}
