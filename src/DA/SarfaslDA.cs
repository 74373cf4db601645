/*
 * Reads Sarfasl rows, along with sums and lines from Sanad and SanadDetail, from SQL Server. Each
 * method opens its own connection from the "MyConstring" connection string and closes it through
 * using blocks. Several methods take a Criteria string that is appended to the SQL text exactly as
 * given. Depending on where it lands, it must be empty, a whole WHERE clause, or a fragment
 * beginning with AND. FindRealSarfaslIdName builds on the two private helpers: it calls
 * FindSarfaslDataSet for a table shape and FindDTO for each code's child rows, then expands every
 * selected code down to its deepest children.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using BridaRel.DTO;
using BridaRel.DATA;
using System.Collections.Generic;
 

namespace BridaRel.DA
{
    public class SarfaslDA
    {
        
        string _ConSTR="";

        public SarfaslDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// Returns null when no row has this SarfaslId. Otherwise it returns a filled object.
        /// SarfaslId is copied from the argument, not read from the row, and DBNull columns leave
        /// the object's default values in place.
        /// </summary>
        public SarfaslDATA GetById(int Sarfasl_Id)
        {
            SarfaslDATA Sarfasl_Data=new SarfaslDATA();

            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;

                    theCommand.CommandText = "select * from Sarfasl where SarfaslId=@id";

                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@id", Sarfasl_Id);
                    try
                    {
                        theConnection.Open();

                        using (SqlDataReader theReader = theCommand.ExecuteReader())
                        {

                            // Read is called before HasRows is checked. HasRows is true whenever
                            // the result set has any row, so the field reads below always work on
                            // that first row.
                            theReader.Read();
                            if (theReader.HasRows)
                            {

                                int SarfaslNameFeildIndex = theReader.GetOrdinal("SarfaslName");
                                int SarfaslCodeFeildIndex = theReader.GetOrdinal("SarfaslCode");
                     
                                int Eccense_GroupIdFeildIndex = theReader.GetOrdinal("Eccense_GroupId");
                                int GroupsIdFeildIndex = theReader.GetOrdinal("GroupsId");
                                int Col_CodeFeildIndex = theReader.GetOrdinal("Col_Code");
                                int Moien_CodeFeildIndex = theReader.GetOrdinal("Moien_Code");
                                int Tafzili_CodeFeildIndex = theReader.GetOrdinal("Tafzili_Code");
                                int CanDeleteFeildIndex = theReader.GetOrdinal("CanDelete");
                               
                                int MandehFeildIndex = theReader.GetOrdinal("Mandeh");
                               
                                int DescriptionFeildIndex = theReader.GetOrdinal("Description");
                                int ExpenseCenterIdFeildIndex = theReader.GetOrdinal("ExpenseCenterId");
                                int myTimeStampFeildIndex = theReader.GetOrdinal("myTimeStamp");


                                Sarfasl_Data.SarfaslId = Sarfasl_Id;
                                if (!theReader.IsDBNull(SarfaslNameFeildIndex)) Sarfasl_Data.SarfaslName = theReader.GetString(SarfaslNameFeildIndex);
                                if (!theReader.IsDBNull(SarfaslCodeFeildIndex)) Sarfasl_Data.SarfaslCode = theReader.GetString(SarfaslCodeFeildIndex);
                                // Int, bool and decimal columns are converted through their string
                                // form. For example, a bit column yields "True" or "False", which
                                // Convert.ToBoolean accepts.
                                if (!theReader.IsDBNull(Eccense_GroupIdFeildIndex)) Sarfasl_Data.Eccense_GroupId = Convert.ToInt32(theReader[Eccense_GroupIdFeildIndex].ToString());
                                if (!theReader.IsDBNull(GroupsIdFeildIndex)) Sarfasl_Data.GroupsId = Convert.ToInt32(theReader[GroupsIdFeildIndex].ToString());
                                if (!theReader.IsDBNull(Col_CodeFeildIndex)) Sarfasl_Data.Col_Code = theReader.GetString(Col_CodeFeildIndex);
                                if (!theReader.IsDBNull(Moien_CodeFeildIndex)) Sarfasl_Data.Moien_Code = theReader.GetString(Moien_CodeFeildIndex);
                                if (!theReader.IsDBNull(Tafzili_CodeFeildIndex)) Sarfasl_Data.Tafzili_Code = theReader.GetString(Tafzili_CodeFeildIndex);
                                if (!theReader.IsDBNull(CanDeleteFeildIndex)) Sarfasl_Data.CanDelete = Convert.ToBoolean(theReader[CanDeleteFeildIndex].ToString());
                                if (!theReader.IsDBNull(MandehFeildIndex)) Sarfasl_Data.Mandeh = Convert.ToDecimal(theReader[MandehFeildIndex].ToString());
                                if (!theReader.IsDBNull(DescriptionFeildIndex)) Sarfasl_Data.Description = theReader.GetString(DescriptionFeildIndex);
                                if (!theReader.IsDBNull(ExpenseCenterIdFeildIndex)) Sarfasl_Data.ExpenseCenterId = Convert.ToInt32(theReader[ExpenseCenterIdFeildIndex].ToString());
                                // myTimeStamp is kept as the byte array the reader returns for
                                // that column.
                                if (!theReader.IsDBNull(myTimeStampFeildIndex)) Sarfasl_Data.MyTimeStamp = (byte[])theReader[myTimeStampFeildIndex];

                                theReader.Close();

                            }
                            else
                            {
                                // Null is how callers learn that the id was not found, so they
                                // must check for it before use.
                                Sarfasl_Data = null;
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                }
            }
            return Sarfasl_Data;
        }

        /// <summary>
        /// Fills a table named "Sarfasl" with SarfaslId, SarfaslCode and SarfaslName, ordered by
        /// SarfaslCode. Criteria sits between FROM and ORDER BY, so it must be empty or a full
        /// WHERE clause.
        /// </summary>
        DataSet FindSarfaslDataSet(string Criteria)
        {
            DataSet theDataSet = new DataSet();

            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;

                    theCommand.CommandText = " SELECT     TOP (100) PERCENT SarfaslId, SarfaslCode, SarfaslName " +
                                             " FROM         dbo.Sarfasl " + Criteria + " ORDER BY SarfaslCode";


                    theCommand.Parameters.Clear();



                    try
                    {
                        theConnection.Open();
                        // Retrieving the Data
                        using (SqlDataAdapter theAdapter = new SqlDataAdapter(theCommand))
                        {
                            theAdapter.SelectCommand = theCommand;
                            // A CommandTimeout of 0 lets the query run with no time limit.
                            theAdapter.SelectCommand.CommandTimeout = 0;
                            // Fill reuses the connection opened above and leaves it open. The
                            // using block on the connection closes it.
                            theAdapter.Fill(theDataSet, "Sarfasl");
                        }

                    }
                    catch (Exception ex)
                    {
                        throw;
                    }

                }

            }
            return theDataSet;
        }


        /// <summary>
        /// Returns id, code and name for the rows matching Criteria, which follows FROM directly
        /// and so must start with a WHERE keyword or be empty. Any exception is caught and ignored,
        /// and the caller receives whatever rows were read before the failure. To the caller, a
        /// failed query therefore looks the same as a short or empty result.
        /// </summary>
        IList<SarfaslDTO> FindDTO(string Criteria)
        {
            IList<SarfaslDTO> TempList = new List<SarfaslDTO>();

            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;

                    theCommand.CommandText = "SELECT     TOP (100) PERCENT dbo.Sarfasl.SarfaslId, dbo.Sarfasl.SarfaslName, " +
                                             " dbo.Sarfasl.SarfaslCode  FROM         dbo.Sarfasl  ";
                    theCommand.CommandText += Criteria;


                   


                    theCommand.Parameters.Clear();



                    try
                    {
                        theConnection.Open();
                        // Retrieving the Data
                        using (SqlDataReader theReader = theCommand.ExecuteReader())
                        {
                            while (theReader.Read())
                            {
                                SarfaslDTO TempDTO = new SarfaslDTO();
                                // The direct cast needs SarfaslId to arrive as an int. A null or
                                // another numeric type throws here, which stops the list at this
                                // row.
                                TempDTO.SarfaslId = (int)theReader["SarfaslId"];
                                TempDTO.SarfaslCode = theReader["SarfaslCode"].ToString();
                                TempDTO.SarfaslName = theReader["SarfaslName"].ToString();
                                TempList.Add(TempDTO);
                            }
                        }

                    }
                    catch (Exception ex) { }

                }

            }
            return TempList;
        }


        /// <summary>
        /// Returns id/name pairs for every Sarfasl row chosen by Criteria (appended after the join
        /// with Groups, so it must be empty or start with WHERE), after two expansion passes. The
        /// code treats a SarfaslCode's first three characters as Col_Code and the next four as
        /// Moien_Code. Codes must be at least three characters long, and any longer code must reach
        /// at least seven, or Substring throws and the exception reaches the caller. Each list
        /// entry costs one extra database query per pass.
        /// </summary>
        public List<SarfaslIdNameDTO> FindRealSarfaslIdName(string Criteria)
        {
            List<SarfaslIdNameDTO> TempList = new List<SarfaslIdNameDTO>();

            // This call loads every Sarfasl row, but only the resulting table's columns are kept.
            // The rows are cleared further down and refilled from the expanded list.
            DataSet theDataSet = FindSarfaslDataSet("");

            IList<SarfaslForKhadamatDTO> TempList1 = new List<SarfaslForKhadamatDTO>();
            IList<SarfaslForKhadamatDTO> TempList2 = new List<SarfaslForKhadamatDTO>();//با جایگذاری کد کل حسابهای معین مربوط به آنها
            IList<SarfaslForKhadamatDTO> TempList3 = new List<SarfaslForKhadamatDTO>();//با جایگذاری کد کل و کد معین حسابهای تفضیلی مربوط به آنها


            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;
                    theCommand.CommandText = "SELECT     SarfaslId, SarfaslName,SarfaslCode " +
                                             " FROM         dbo.Sarfasl  " +
                                             "INNER JOIN  dbo.Groups ON dbo.Sarfasl.GroupsId = dbo.Groups.GroupsId ";

                    theCommand.CommandText += Criteria;


                    theCommand.Parameters.Clear();

                    try
                    {
                        theConnection.Open();

                        using (SqlDataReader theReader = theCommand.ExecuteReader())
                        {
                            while (theReader.Read())
                            {
                                SarfaslForKhadamatDTO tempDTO = new SarfaslForKhadamatDTO();

                                tempDTO.SarfaslId = Convert.ToInt32(theReader["SarfaslId"]);
                                tempDTO.SarfaslCode = Convert.ToString(theReader["SarfaslCode"]);
                                tempDTO.SarfaslName = Convert.ToString(theReader["SarfaslName"]);
                                TempList1.Add(tempDTO);

                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                }

            }

            // First pass: each chosen row is replaced by all rows that share its first three code
            // characters, have a non-empty Moien_Code and have an empty Tafzili_Code. A row with
            // no such children is kept as it is.
            for (int i = 0; i < TempList1.Count; i++)
            {
                string TempColCode;

                // Example: SarfaslCode "101" yields Col_Code "101". If rows "1010001" and
                // "1010002" sit at that level, both replace "101" in the second list.
                TempColCode = TempList1[i].SarfaslCode.Substring(0, 3);
    
                // Two chosen rows that share a Col_Code each add the same children, so the second
                // list can hold duplicates, and these carry through to the result. Because FindDTO
                // hides errors, a failed query here counts as "no children" and keeps the original
                // row.
                IList<SarfaslDTO> TempList5 = FindDTO(" where (dbo.sarfasl.Col_Code = '" + TempColCode + "') AND (dbo.sarfasl.Moien_Code <> '') AND (dbo.sarfasl.Tafzili_Code = '')");

                if (TempList5.Count > 0)
                {
                    for (int j = 0; j < TempList5.Count; j++)
                    {
                        SarfaslForKhadamatDTO tempDTO = new SarfaslForKhadamatDTO();

                        tempDTO.SarfaslCode = TempList5[j].SarfaslCode;
                        tempDTO.SarfaslId = TempList5[j].SarfaslId;
                        tempDTO.SarfaslName = TempList5[j].SarfaslName;
                        TempList2.Add(tempDTO);
                    }
                }
                else
                {
                    TempList2.Add(TempList1[i]);
                }

            }



            // Second pass: each row from the first pass is replaced by the rows under its Col_Code
            // and Moien_Code that have a non-empty Tafzili_Code, or kept if none exist.
            for (int i = 0; i < TempList2.Count; i++)
            {
                string TempColCode;
                string TempMoienCode;

                TempColCode = TempList2[i].SarfaslCode.Substring(0, 3);
                TempMoienCode = "";
                if (TempList2[i].SarfaslCode.Length > 3)
                    TempMoienCode = TempList2[i].SarfaslCode.Substring(3, 4);
                // The quoted Moien value ends with a space. SQL Server ignores trailing spaces
                // when comparing strings with =, so "0001 " still matches "0001".
                IList<SarfaslDTO> TempList6 = FindDTO(" where (dbo.sarfasl.Col_Code = '" + TempColCode + "') AND (dbo.sarfasl.Moien_Code = '" + TempMoienCode + " ') AND (dbo.sarfasl.Tafzili_Code <> '')");
                if (TempList6.Count > 0)
                {
                    for (int j = 0; j < TempList6.Count; j++)
                    {
                        SarfaslForKhadamatDTO tempDTO = new SarfaslForKhadamatDTO();

                        tempDTO.SarfaslCode = TempList6[j].SarfaslCode;
                        tempDTO.SarfaslId = TempList6[j].SarfaslId;
                        tempDTO.SarfaslName = TempList6[j].SarfaslName;
                        TempList3.Add(tempDTO);
                    }
                }
                else
                {
                    TempList3.Add(TempList2[i]);
                }

            }
 


            // The table keeps its schema from FindSarfaslDataSet but loses all its rows. The
            // expanded list then becomes its only content.
            theDataSet.Tables["Sarfasl"].Rows.Clear();


            for (int i = 0; i < TempList3.Count; i++)
            {
                DataRow theDataRow = theDataSet.Tables["Sarfasl"].NewRow();
                theDataRow["SarfaslId"] = TempList3[i].SarfaslId;
                theDataRow["SarfaslCode"] = TempList3[i].SarfaslCode;
                theDataRow["SarfaslName"] = TempList3[i].SarfaslName;
                theDataSet.Tables["Sarfasl"].Rows.Add(theDataRow);
            }

            DataView dv = new DataView(theDataSet.Tables["Sarfasl"]);
            DataTable dt = new DataTable("Sarfasl");
            // Sorting through a DataView and ToTable puts the rows in SarfaslCode string order.
            // The sorted copy then replaces the unsorted table of the same name.
            dv.Sort = " SarfaslCode ";
            dt = dv.ToTable().Copy();

            if (theDataSet.Tables.Contains("Sarfasl"))
                theDataSet.Tables.Remove("Sarfasl");
            theDataSet.Tables.Add(dt);


            // Only id and name reach the caller. The code is used solely for the ordering above.
            for (int i = 0; i < theDataSet.Tables["Sarfasl"].Rows.Count; i++)
            {
                SarfaslIdNameDTO TempDTO = new SarfaslIdNameDTO();
                TempDTO.SarfaslId = Convert.ToInt32(theDataSet.Tables["Sarfasl"].Rows[i]["SarfaslId"]);
                TempDTO.SarfaslName = Convert.ToString(theDataSet.Tables["Sarfasl"].Rows[i]["SarfaslName"]);
                TempList.Add(TempDTO);
            }

            return TempList;
        }//FindRealSarfaslIdName
        /// <summary>
        /// Returns the code parts, code, name and Mandeh of the rows chosen by Criteria, which
        /// follows FROM and so must be empty or a full WHERE clause. Each DBNull column leaves the
        /// DTO's default value, and database errors are rethrown.
        /// </summary>
        public List<SarfaslDTO> FindAllSarfasl(string Criteria)
        {
            List<SarfaslDTO> TempList = new List<SarfaslDTO>();

            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;

                    theCommand.CommandText = " SELECT     Col_Code, Moien_Code, Tafzili_Code, " +
                                             " SarfaslCode, SarfaslName, Mandeh " +
                                             " FROM         dbo.Sarfasl ";


                    theCommand.CommandText += Criteria;

                    theCommand.Parameters.Clear();



                    try
                    {
                        theConnection.Open();
                        // Retrieving the Data
                        using (SqlDataReader theReader = theCommand.ExecuteReader())
                        {
                            // Column ordinals are looked up once, before the loop, because every
                            // row of one result set has the same layout.
                            int Col_CodeIndex = theReader.GetOrdinal("Col_Code");
                            int Moien_CodeIndex = theReader.GetOrdinal("Moien_Code");
                            int Tafzili_CodeIndex = theReader.GetOrdinal("Tafzili_Code");
                            int SarfaslCodeIndex = theReader.GetOrdinal("SarfaslCode");
                            int SarfaslNameIndex = theReader.GetOrdinal("SarfaslName");
                            int MandehIndex = theReader.GetOrdinal("Mandeh");


                            while (theReader.Read())
                            {
                                SarfaslDTO TempSarfasl = new SarfaslDTO();

                                if (!theReader.IsDBNull(Col_CodeIndex)) TempSarfasl.Col_Code = Convert.ToString(theReader[Col_CodeIndex]);
                                if (!theReader.IsDBNull(Moien_CodeIndex)) TempSarfasl.Moien_Code = Convert.ToString(theReader[Moien_CodeIndex]);
                                if (!theReader.IsDBNull(Tafzili_CodeIndex)) TempSarfasl.Tafzili_Code = Convert.ToString(theReader[Tafzili_CodeIndex]);
                                if (!theReader.IsDBNull(SarfaslCodeIndex)) TempSarfasl.SarfaslCode = Convert.ToString(theReader[SarfaslCodeIndex]);
                                if (!theReader.IsDBNull(SarfaslNameIndex)) TempSarfasl.SarfaslName = Convert.ToString(theReader[SarfaslNameIndex]);
                                if (!theReader.IsDBNull(MandehIndex)) TempSarfasl.Mandeh = Convert.ToDecimal(theReader[MandehIndex]);


                                TempList.Add(TempSarfasl);

                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        throw;
                    }

                }

            }

            return TempList;
        }

        /// <summary>
        /// Returns one entry per SanadDetail line joined to its Sanad, limited to Sanad rows with
        /// StatusId 1. Criteria comes after that condition, so it must be empty or start with AND.
        /// Rows are ordered by SanadDate, then SanadNumber1, then SanadNumber2.
        /// </summary>
        public List<ReportDafaterResultDTO> FindReportDafaterResult(string Criteria)
        {
            List<ReportDafaterResultDTO> TempList = new List<ReportDafaterResultDTO>();

            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;

                    // SanadNumber is built in SQL. Example: sanadnumber1 125 with sanadnumber2 0
                    // gives "125", and 125 with 3 gives "125/3".
                    theCommand.CommandText = " SELECT     TOP (100) PERCENT dbo.Sanad.SanadId, CAST((CASE WHEN sanadnumber2 = 0 THEN CAST(sanadnumber1 AS varchar(10))    " +
                                             " ELSE CAST(sanadnumber1 AS varchar(10)) + '/' + CAST(sanadnumber2 AS varchar(5)) END) AS varchar(15)) AS SanadNumber, dbo.Sanad.SanadDate,    " +
                                             " dbo.SanadDetail.Bed, dbo.SanadDetail.Bes, dbo.SanadDetail.CommentLine, dbo.Sanad.Comment     " +
                                             " FROM         dbo.Sanad INNER JOIN   " +
                                             " dbo.SanadDetail ON dbo.Sanad.SanadId = dbo.SanadDetail.SanadId " +
                                             " Where  (dbo.Sanad.StatusId = 1) " + Criteria +
                                             " ORDER BY dbo.Sanad.SanadDate, dbo.Sanad.SanadNumber1, dbo.Sanad.SanadNumber2 ";


                   



                    theCommand.Parameters.Clear();



                    try
                    {
                        theConnection.Open();
                        // Retrieving the Data
                        using (SqlDataReader theReader = theCommand.ExecuteReader())
                        {
                            int SanadIdIndex = theReader.GetOrdinal("SanadId");
                            int SanadNumberIndex = theReader.GetOrdinal("SanadNumber");
                            int SanadDateIndex = theReader.GetOrdinal("SanadDate");
                            int BedIndex = theReader.GetOrdinal("Bed");
                            int BesIndex = theReader.GetOrdinal("Bes");
                            int CommentLineIndex = theReader.GetOrdinal("CommentLine");
                            int CommentIndex = theReader.GetOrdinal("Comment");

                            while (theReader.Read())
                            {
                                ReportDafaterResultDTO TempReportDafaterResultDTO = new ReportDafaterResultDTO();

                                if (!theReader.IsDBNull(SanadIdIndex)) TempReportDafaterResultDTO.SanadId = Convert.ToInt32(theReader[SanadIdIndex]);
                                if (!theReader.IsDBNull(SanadNumberIndex)) TempReportDafaterResultDTO.SanadNumber = Convert.ToString(theReader[SanadNumberIndex]);
                                if (!theReader.IsDBNull(SanadDateIndex)) TempReportDafaterResultDTO.SanadDate = Convert.ToDateTime(theReader[SanadDateIndex]);
                                if (!theReader.IsDBNull(BedIndex)) TempReportDafaterResultDTO.Bed = Convert.ToDecimal(theReader[BedIndex]);
                                if (!theReader.IsDBNull(BesIndex)) TempReportDafaterResultDTO.Bes = Convert.ToDecimal(theReader[BesIndex]);
                                if (!theReader.IsDBNull(CommentLineIndex)) TempReportDafaterResultDTO.CommentLine = Convert.ToString(theReader[CommentLineIndex]);
                                if (!theReader.IsDBNull(CommentIndex)) TempReportDafaterResultDTO.Comment = Convert.ToString(theReader[CommentIndex]);

                                TempList.Add(TempReportDafaterResultDTO);

                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        throw;
                    }

                }

            }

            return TempList;
        }//FindReportDafaterResult

        /// <summary>
        /// Sums Bed and Bes over the same join and the same StatusId 1 filter as
        /// FindReportDafaterResult. Criteria likewise must be empty or begin with AND.
        /// </summary>
        public ReportDafaterResultManghoolDTO GetReportDafaterResultManghool(string Criteria)
        {
            ReportDafaterResultManghoolDTO SumReportDTO = new ReportDafaterResultManghoolDTO();

            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;

                    theCommand.CommandText = " SELECT     TOP (100) PERCENT  ISNULL(SUM(dbo.SanadDetail.Bed), 0) AS SumBed, ISNULL(SUM(dbo.SanadDetail.Bes), 0) AS SumBes " +
                                             " FROM         dbo.Sanad INNER JOIN " +
                                             " dbo.SanadDetail ON dbo.Sanad.SanadId = dbo.SanadDetail.SanadId " +
                                             " WHERE     (dbo.Sanad.StatusId = 1) " + Criteria;

                    theCommand.Parameters.Clear();



                    try
                    {
                        theConnection.Open();
                        // Retrieving the Data
                        using (SqlDataReader theReader = theCommand.ExecuteReader())
                        {
                            int SumBedIndex = theReader.GetOrdinal("SumBed");
                            int SumBesIndex = theReader.GetOrdinal("SumBes");
                            // SUM without GROUP BY always yields exactly one row, and ISNULL turns
                            // a match of no lines into 0. This single Read therefore always finds
                            // data, even when no line matches.
                            theReader.Read();
                            if (!theReader.IsDBNull(SumBedIndex)) SumReportDTO.SumBed = Convert.ToDecimal(theReader[SumBedIndex]);
                            if (!theReader.IsDBNull(SumBesIndex)) SumReportDTO.SumBes = Convert.ToDecimal(theReader[SumBesIndex]);

                        }

                    }
                    catch (Exception ex)
                    {
                        throw;
                    }

                }

            }

            return SumReportDTO;
        }//GetReportDafaterResultManghool



        /// <summary>
        /// Returns the name of the first row whose SarfaslCode equals the argument. A null code is
        /// sent as DBNull. Every failure yields an empty string, including the no-row case: there
        /// Read returns false, IsDBNull throws, and the catch below sets "".
        /// </summary>
        public string GetSarfaslNameByCode(string Sarfasl_Code)
        {
            string Sarfasl_Name = "";
            using (SqlConnection theConnection = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = theConnection;
                    theCommand.CommandType = CommandType.Text;

                    theCommand.CommandText = "SELECT SarfaslName FROM  Sarfasl  WHERE (SarfaslCode = @SarfaslCode)";
                  
             
                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@SarfaslCode", (object)Sarfasl_Code ?? DBNull.Value);
              


                    try
                    {
                        theConnection.Open();

                        using (SqlDataReader theReader = theCommand.ExecuteReader())
                        {

                            theReader.Read();

                            int SarfaslNameIndex = theReader.GetOrdinal("SarfaslName");
                            if (!theReader.IsDBNull(SarfaslNameIndex)) Sarfasl_Name = theReader.GetString(SarfaslNameIndex);

                            

                        }



                    }
                    catch (Exception ex)
                    {
                        Sarfasl_Name = "";
                    }
                }
            }
            return Sarfasl_Name;
        }
    }
}
