/*
 * Groups helper routines. ReturnLastId reads a table's current identity value through a SqlCommand
 * and SqlConnection that the constructor builds once from the configured connection string. Other
 * members convert Gregorian dates to Persian (Shamsi) and Hijri dates and render them as Persian
 * or English text, and they read "yyyy/MM/dd" strings at fixed character positions. Number helpers
 * treat '/' as the decimal separator, and GetFigures spells whole numbers as Persian words.
 * Registry helpers read and write string values under HKLM and report the outcome as numeric
 * status codes. ReturnLastId is the only member that uses the shared command and connection, so
 * one instance must not run it on two threads at once.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using Microsoft.Win32;
using System.Globalization;


namespace BridaRel.DA
{
    ///////////////////////////////////

    public class CommonDA
    {

        #region " Variable "

        /// <summary>
        /// One command object reused by every ReturnLastId call. Its text and parameters are
        /// overwritten on each call, which is why the parameter list is cleared before each use.
        /// </summary>
        SqlCommand m_sqlcommand;
        /// <summary>
        /// Stays closed between calls. ReturnLastId opens it just before executing and closes it in
        /// a finally block.
        /// </summary>
        SqlConnection m_sqlconn;

        #endregion
         
        /// <summary>
        /// Only prepares the command and connection and does not open anything. A failure to
        /// connect surfaces later, on the first ReturnLastId call.
        /// </summary>
        public CommonDA()
        {
            m_sqlcommand = new SqlCommand();
            m_sqlconn = new SqlConnection();
     
                // Reads the "MyConstring" entry from the application configuration. If that entry
                // is missing, the indexer returns null and this line throws, so the object cannot
                // be built.
                m_sqlconn.ConnectionString = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;

            m_sqlcommand.Connection = m_sqlconn;
            // The timeout is in seconds: 1800 s is 30 minutes per command before SqlClient aborts
            // it.
            m_sqlcommand.CommandTimeout = 1800;
        }
 

        

        public enum myEnum
        {
            None = 0,
            Kol = 5
        }

        ////////////////////////////////////////////
        public string RetDayOfWeak(string ShamsiDate)
        {
            // Parses the Persian date through ShamsiToMiladi, so a malformed or impossible date
            // throws here rather than returning an empty name. The string starts empty and is set
            // by the switch below to the Persian weekday name with a trailing space.
            string RetValue = "";
            DateTime myShamsiDate = ShamsiToMiladi(ShamsiDate);
            PersianCalendar pc = new PersianCalendar();

            // A calendar's GetDayOfWeek gives the same weekday as the DateTime itself, so the
            // PersianCalendar only matters for parsing. The switch compares the enum's integer
            // values and covers all seven days.
            switch ((int)pc.GetDayOfWeek(myShamsiDate))
            {
                case (int)System.DayOfWeek.Friday:
                    RetValue = "جمعه ";
                    break;
                
                case (int)System.DayOfWeek.Monday:
                    RetValue = "دوشنبه ";
                    break;

                case (int)System.DayOfWeek.Saturday:
                    RetValue = "شنبه ";
                    break;

                case (int)System.DayOfWeek.Sunday:
                    RetValue = "یکشنبه ";
                    break;

                case (int)System.DayOfWeek.Thursday:
                    RetValue = "پنج شنبه ";
                    break;

                case (int)System.DayOfWeek.Tuesday:
                    RetValue = "سه شنبه ";
                    break;

                case (int)System.DayOfWeek.Wednesday:
                    RetValue = "چهار شنبه ";
                    break;
             
                
            }


            // Each name keeps its trailing space, so callers can append the date directly after
            // it.
            return RetValue ;

        }


        //////////////////////////////////////////////
        public string ReverseString(string  _Str)
        {
            // Copies characters from the last index down to 0. For example, "abc" gives "cba", and
            // an empty string gives an empty result. A null argument throws on the Length read.
            string RetValue = "";
            int S = _Str.Length;

            for (int i = S-1; i >= 0; i--)
            {
                RetValue += _Str[i];            
            }


            return RetValue;
 
        }
        //////////////////////////////////////////////
        public int ReturnLastId(string TableName)
        {
            // Defaults to 1 when the query returns no row. The SQL's ISNULL also yields 1 when
            // IDENT_CURRENT itself is NULL.
            int RetValue = 1;
            m_sqlcommand.CommandType = System.Data.CommandType.Text;

            // IDENT_CURRENT returns the last identity value generated for the named table in any
            // session, or NULL when the name does not resolve to a table with an identity column.
            // The table name goes in as a parameter and is not spliced into the SQL text.
            m_sqlcommand.CommandText = "SELECT     ISNULL(IDENT_CURRENT(@TableName), 1) AS LastId ";

            // Required because the command is shared. Without clearing, a second call would add a
            // duplicate @TableName parameter and the execution would fail.
            m_sqlcommand.Parameters.Clear();
            m_sqlcommand.Parameters.AddWithValue("@TableName", TableName);

            // Opened before the try, so if opening throws, the finally block is skipped and the
            // exception reaches the caller with the connection still closed.
            m_sqlconn.Open();
            try
            {
                SqlDataReader rd;
                rd = m_sqlcommand.ExecuteReader();


                if (rd.Read())
                {
                    // IDENT_CURRENT returns a numeric(38,0) value. Convert.ToInt32 throws
                    // OverflowException when the identity has grown past Int32.MaxValue.
                    RetValue = Convert.ToInt32(rd["LastId"]);
                }

                // The reader must be closed before the connection closes in the finally block. If
                // ExecuteReader or Read throws, the reader is not closed here, but closing the
                // connection still ends it.
                rd.Close();
            }
            finally
            {
                m_sqlconn.Close();
            }

            return RetValue;
        }
        ////////////////////////////////////////////////////////
        public string FixedMyNumber(string myZeroNumber)
        {
            // Turns a numeric string that uses '/' as the decimal separator into text with group
            // separators, at most six decimals, no trailing fractional zeros, and '/' as the
            // separator again. For example, with '.' and ',' as the culture's separators,
            // "1500/2500" becomes "1,500.250000", is trimmed to "1,500.25", and is returned as
            // "1,500/25".
            string myOutValue = "";
            // The '/' is swapped for '.' so that Decimal.Parse can read it. Decimal.Parse uses the
            // current culture, so it throws FormatException when '.' is not a valid separator
            // there.
            myZeroNumber = myZeroNumber.Replace('/', '.');
            Decimal myZeroDec = Decimal.Parse(myZeroNumber);
            // N6 rounds to six decimals and inserts group separators. Every later step works on
            // this formatted text and not on the original input.
            myZeroNumber = String.Format("{0:N6}", myZeroDec);

            #region " get and fixed minus sign  "

            // Some cultures' negative patterns put the sign after the digits. A trailing '-' is
            // moved to the front, and a trailing '+' is dropped.
            if (myZeroDec < 0)
            {
                if (myZeroNumber.Substring(myZeroNumber.Length - 1) == "-")
                    myZeroNumber = "-" + myZeroNumber.Substring(0, myZeroNumber.Length - 1);

                if (myZeroNumber.Substring(myZeroNumber.Length - 1) == "+")
                    myZeroNumber = myZeroNumber.Substring(0, myZeroNumber.Length - 1);
            }

            #endregion

            #region "   if number is zero return "0"  "

            // Zero is handled after the sign fix-up but before trimming, so both "0/000" and "-0"
            // return the bare "0".
            if (myZeroDec == 0)
            {
                return "0";
            }

            #endregion

            // Checks whether the formatted text has a decimal part at all. Only in that case are
            // trailing zeros stripped, so whole numbers that have no separator keep their zeros,
            // such as the two in "100".
            Boolean IsDecimalNumber = false;
            for (int j = 0; j < myZeroNumber.Length; j++)
            {
                if (myZeroNumber.Substring(j, 1) == "." || myZeroNumber.Substring(j, 1) == "/")
                {
                    IsDecimalNumber = true;
                    break;
                }
            }

            if (IsDecimalNumber)
            {
                // Scans from the right and stops at the first character that is not '0', keeping
                // everything up to and including it. For example, "12.500000" is cut to "12.5",
                // and "1,500.000000" is cut to "1,500.", which is left ending in the separator.
                for (int i = myZeroNumber.Length; i > 0; i--)
                {
                    if (myZeroNumber.Substring(i - 1, 1) != "." || myZeroNumber.Substring(i - 1, 1) != "/")
                    {
                        if (myZeroNumber.Substring(i - 1, 1) != "0")
                        {
                            myOutValue = myZeroNumber.Substring(0, i);
                            break;
                        }
                    }
                    else
                    {
                        myOutValue = myZeroNumber.Substring(0, i);
                        break;
                    }
                }
            }
            else
                myOutValue = myZeroNumber;

            // Removes a separator left dangling by the trim, so "1,500." becomes "1,500".
            if (myOutValue.Substring(myOutValue.Length - 1) == "."
                || myOutValue.Substring(myOutValue.Length - 1) == "/")
                myOutValue = myOutValue.Substring(0, myOutValue.Length - 1);

            // Restores '/' as the decimal mark. Group separators from N6 are left in place.
            return myOutValue.Replace(".", "/");
        }
        ////////////////////////////////////////////////////////
        public string MiladiToShamsi(DateTime MiladiDate)
        {
            // Gives a zero-padded Persian "yyyy/MM/dd" string. Month and day are padded to two
            // digits, so for example Persian year 1400, month 7, day 3 becomes "1400/07/03". This
            // is the same layout that ShamsiToMiladi and ShamsiDateIsTrue parse back.
            PersianCalendar pc = new PersianCalendar();

            string Year = pc.GetYear(MiladiDate).ToString();
            string Month = pc.GetMonth(MiladiDate).ToString();

            if (Month.Length == 1) Month = "0" + Month;
            string day = pc.GetDayOfMonth(MiladiDate).ToString();
            if (day.Length == 1) day = "0" + day;

            return Year + "/" + Month + "/" + day;

        }
        ////////////////////////////////////////////////////////
        public bool ShamsiDateIsTrue(string ShamsiDate)
        {
            // Reports false for anything that ShamsiToMiladi would reject, so callers can check a
            // date before converting it. No exception escapes, because every failure is caught
            // below.
            bool RetValue = false ;

            PersianCalendar pc = new PersianCalendar();
            try
            {
                // Fixed positions: characters 0–3 are the year, 5–6 the month and 8–9 the day. The
                // characters at 4 and 7 are never checked, so "1400-07-03" passes as well. A
                // string shorter than 10 characters throws and yields false.
                int Year = Convert.ToInt32(ShamsiDate.Substring(0, 4));
                int Month = Convert.ToInt32(ShamsiDate.Substring(5, 2));
                int day = Convert.ToInt32(ShamsiDate.Substring(8, 2));

                // PersianCalendar validates the day against the month. Months 1–6 have 31 days and
                // months 7–11 have 30, so "1400/07/31" throws here and the method returns false.
                // The resulting DateTime is discarded; only its successful creation matters.
                DateTime time = pc.ToDateTime(Year, Month, day, 0, 0, 0, 0);


                RetValue = true ;
            }
            catch (Exception ex)
            {
                RetValue = false;

            }
           
            return RetValue;
        }
        ////////////////////////////////////////////////////////
        public DateTime ShamsiToMiladi(string ShamsiDate)
        {
            // Parses a Persian date in the same fixed "yyyy/MM/dd" layout as ShamsiDateIsTrue and
            // returns the matching Gregorian date at midnight.
            DateTime RetValue = DateTime.Now;

            // The finally block is empty and nothing is caught, so a short string, non-digit
            // characters or an impossible Persian date throw to the caller, and the initial
            // DateTime.Now is not returned in that case.
            try
            {
                PersianCalendar pc = new PersianCalendar();
                int Year = Convert.ToInt32(ShamsiDate.Substring(0, 4));
                int Month = Convert.ToInt32(ShamsiDate.Substring(5, 2));
                int day = Convert.ToInt32(ShamsiDate.Substring(8, 2));

                RetValue = pc.ToDateTime(Year, Month, day, 0, 0, 0, 0);

            }
            finally
            { }

            return RetValue;
        }
        ////////////////////////////////////////////////////////
        public string GetFigures(string x)
        {
            #region ' Figures Name'
            //' Define Figure Names

            x = Convert.ToString(Double.Parse(x));
            // Spells a whole number as Persian words. The statement above round-trips the input
            // through Double.Parse, which strips leading zeros ("05" becomes "5"), so the switch
            // on length, and the table lookups that use the first digit, see a plain digit string.
            // Each case splits off a low part, spells it recursively after the separator " و ",
            // and prefixes the spelling of the high part plus its scale word. The cases assume a
            // plain digit string. A length outside 1–15 matches no case and leaves the value
            // empty.
            string myvalue, Newx;
            // Words for 0–9, indexed by the digit itself. The last slot of each 11-element table
            // is never filled.
            string[] _0 = new string[11];
            // Words for 10–19, indexed by the units digit. They are used only when a two-digit
            // number starts with 1.
            string[] _00 = new string[11];
            // Tens words for 20–90, indexed by the tens digit. Slots 0 and 1 stay null because
            // 10–19 come from the teen table.
            string[] _000 = new string[11];
            // Hundreds words for 100–900, indexed by the hundreds digit. Slot 0 stays null, which
            // is why the leading-zero stripping at entry matters for three-digit values.
            string[] _000000 = new string[11];

            _0[0] = "صفر";
            _0[1] = "يك";
            _0[2] = "دو";
            _0[3] = "سه";
            _0[4] = "چهار";
            _0[5] = "پنج";
            _0[6] = "شش";
            _0[7] = "هفت";
            _0[8] = "هشت";
            _0[9] = "نه";

            _00[0] = "ده";
            _00[1] = "يازده";
            _00[2] = "دوازده";
            _00[3] = "سيزده";
            _00[4] = "چهارده";
            _00[5] = "پانزده";
            _00[6] = "شانزده";
            _00[7] = "هفده";
            _00[8] = "هجده";
            _00[9] = "نوزده";

            _000[2] = "بيست";
            _000[3] = "سي";
            _000[4] = "چهل";
            _000[5] = "پنجاه";
            _000[6] = "شصت";
            _000[7] = "هفتاد";
            _000[8] = "هشتاد";
            _000[9] = "نود";

            _000000[1] = "يكصد";
            _000000[2] = "دويست";
            _000000[3] = "سيصد";
            _000000[4] = "چهارصد";
            _000000[5] = "پانصد";
            _000000[6] = "ششصد";
            _000000[7] = "هفتصد";
            _000000[8] = "هشتصد";
            _000000[9] = "نهصد";

            // Scale words appended after the spelled high part: thousand (for 4–6 digits), million
            // (7–9), billion (10–12) and trillion (13–15 digits).
            const string Digit4 = "هزار";
            const string Digit7 = "ميليون";
            const string Digit10 = "ميليارد";
            const string Digit13 = "تريليون";


            string mystr = x;

            myvalue = "";

            // Dispatches on digit count. For example, 2305 has length 4. Its low part "305" is
            // spelled as the hundreds word for 3, then " و ", then the word for 5. The high part
            // "2" gets the thousand word, and the two halves are joined by " و ".
            switch (mystr.Length)
            {
                case 1:
                    if (x != "")
                    {
                        myvalue = _0[Convert.ToInt32(x)];
                    }
                    break;
                case 2:  //  ده - يازده  - بيست 

                    // Two digits with a tens digit of 2–9: a nonzero units digit is spelled and
                    // placed after " و ". For example, 47 becomes the tens word for 4, then " و ",
                    // then the word for 7. For 40, only the tens word is used.
                    if ((int.Parse(mystr.Substring(mystr.Length - 1, 1)) > 0)
                        && (Convert.ToDouble(mystr.Substring(0, 1)) > 1.0))
                    {
                        Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(mystr.Length - 1, 1)));
                        myvalue = " و " + GetFigures(Newx);
                    }
                    if (Convert.ToDouble(mystr.Substring(0, 1)) > 1.0)
                    {
                        myvalue = _000[Convert.ToInt32(mystr.Substring(0, 1))] + myvalue;
                    }
                    // A leading 1 replaces anything built above with the teen word, so 15 maps
                    // straight to the teen-table entry at index 5.
                    if (Convert.ToDouble(mystr.Substring(0, 1)) == 1)
                    {
                        myvalue = _00[Convert.ToInt32(mystr.Substring(mystr.Length - 1, 1))];
                    }

                    break;
                case 3:

                    // A low part of zero (such as 300) adds nothing, leaving just the hundreds
                    // word. Converting through double drops leading zeros, so 305 recurses on "5"
                    // and not on "05".
                    if ((Convert.ToDouble(mystr.Substring(mystr.Length - 2, 2)) > 0.0))
                    {
                        Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(mystr.Length - 2, 2)));
                        myvalue = " و " + GetFigures(Newx);
                    }

                    // The hundreds digit is at least 1 here because of the leading-zero stripping,
                    // so the null slot 0 is never read.
                    myvalue = _000000[(int)Math.Round(Convert.ToDouble(mystr.Substring(0, 1)))] + myvalue;

                    break;
                case 4:
                    // Four and five digits share the rule of a three-digit low part plus the
                    // thousand word. They differ only in taking 1 or 2 leading digits as the high
                    // part.
                    if ((Convert.ToDouble(mystr.Substring(mystr.Length - 3, 3)) > 0.0))
                    {
                        Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(mystr.Length - 3, 3)));
                        myvalue = " و " + GetFigures(Newx);
                    }
                    Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(0, 1)));
                    myvalue = GetFigures(Newx) + Digit4 + myvalue;

                    break;
                case 5:
                    if ((Convert.ToDouble(mystr.Substring(mystr.Length - 3, 3)) > 0.0))
                    {
                        Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(mystr.Length - 3, 3)));
                        myvalue = " و " + GetFigures(Newx);
                    }
                    Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(0, 2)));
                    myvalue = GetFigures(Newx) + Digit4 + myvalue;
                    break;
                case 6:
                    // For six digits, when the last five digits are all zero (for example 300000),
                    // the hundreds word and the thousand word are written directly, with a space
                    // between. Otherwise, 120000 spells "120" plus the thousand word and skips the
                    // zero low part.
                    if (Convert.ToInt32(mystr.Substring(mystr.Length - 5, 5)) != 0)
                    {
                        if (Convert.ToInt32(mystr.Substring(mystr.Length - 3, 3)) > 0)
                        {
                            Newx = Convert.ToString(Convert.ToInt32(mystr.Substring(mystr.Length - 3, 3)));
                            myvalue = " و " + GetFigures(Newx);
                        }
                        Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(0, 3)));
                        myvalue = GetFigures(Newx) + Digit4 + myvalue;
                    }
                    else
                        myvalue = _000000[(int)Math.Round(Convert.ToDouble(mystr.Substring(0, 1)))] + " " + Digit4;
                    break;
                case 7:
                    // Seven to nine digits split off a six-digit low part. That part is spelled
                    // through the six-digit branch above, and the million word follows the 1–3
                    // leading digits.
                    if (Convert.ToInt32(mystr.Substring(mystr.Length - 6, 6)) > 0)
                    {
                        Newx = Convert.ToString(Convert.ToInt32(mystr.Substring(mystr.Length - 6, 6)));
                        myvalue = " و " + GetFigures(Newx);
                    }

                    Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(0, 1)));
                    myvalue = GetFigures(Newx) + Digit7 + myvalue;
                    break;
                case 8:
                    if (Convert.ToInt32(mystr.Substring(mystr.Length - 6, 6)) > 0)
                    {
                        Newx = Convert.ToString(Convert.ToInt32(mystr.Substring(mystr.Length - 6, 6)));
                        myvalue = " و " + GetFigures(Newx);
                    }
                    Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(0, 2)));
                    myvalue = GetFigures(Newx) + Digit7 + myvalue;
                    break;
                case 9:
                    if (Convert.ToInt32(mystr.Substring(mystr.Length - 6, 6)) > 0)
                    {
                        Newx = Convert.ToString(Convert.ToInt32(mystr.Substring(mystr.Length - 6, 6)));
                        myvalue = " و " + GetFigures(Newx);
                    }
                    Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(0, 3)));
                    myvalue = GetFigures(Newx) + Digit7 + myvalue;
                    break;
                case 10:

                    // Ten and eleven digits split off a nine-digit low part. Nine digits still fit
                    // in Int32, so Convert.ToInt32 is used for it.
                    if (Convert.ToInt32(mystr.Substring(mystr.Length - 9, 9)) > 0)
                    {
                        Newx = Convert.ToString(Convert.ToInt32(mystr.Substring(mystr.Length - 9, 9)));
                        myvalue = " و " + GetFigures(Newx);
                    }
                    Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(0, 1)));
                    myvalue = GetFigures(Newx) + Digit10 + myvalue;
                    break;
                case 11:
                    if (Convert.ToInt32(mystr.Substring(mystr.Length - 9, 9)) > 0)
                    {
                        Newx = Convert.ToString(Convert.ToInt32(mystr.Substring(mystr.Length - 9, 9)));
                        myvalue = " و " + GetFigures(Newx);
                    }
                    Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(0, 2)));
                    myvalue = GetFigures(Newx) + Digit10 + myvalue;
                    break;
                case 12:
                    if ((int.Parse(mystr.Substring(mystr.Length - 9, 9)) > 0))
                    {
                        // The raw substring is passed down with any leading zeros. The recursive
                        // call's own Double.Parse normalization removes them before its switch
                        // runs.
                        Newx = mystr.Substring(mystr.Length - 9, 9);
                        myvalue = " و " + GetFigures(Newx);
                    }
                    Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(0, 3)));
                    myvalue = GetFigures(Newx) + Digit10 + myvalue;
                    break;
                case 13:
                    // Thirteen to fifteen digits split off a twelve-digit low part. That part is
                    // too large for Int32, so it is compared and passed as a double-parsed string.
                    if ((double.Parse(mystr.Substring(mystr.Length - 12, 12)) > 0.0))
                    {
                        Newx = mystr.Substring(mystr.Length - 12, 12);
                        myvalue = " و " + GetFigures(Newx);
                    }
                    Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(0, 1)));
                    myvalue = GetFigures(Newx) + Digit13 + myvalue;
                    break;
                case 14:
                    if ((double.Parse(mystr.Substring(mystr.Length - 12, 12)) > 0.0))
                    {
                        Newx = mystr.Substring(mystr.Length - 12, 12);
                        myvalue = " و " + GetFigures(Newx);
                    }
                    Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(0, 2)));
                    myvalue = GetFigures(Newx) + Digit13 + myvalue;
                    break;
                case 15:
                    if ((double.Parse(mystr.Substring(mystr.Length - 12, 12)) > 0.0))
                    {
                        Newx = mystr.Substring(mystr.Length - 12, 12);
                        myvalue = " و " + GetFigures(Newx);
                    }
                    Newx = Convert.ToString(Convert.ToDouble(mystr.Substring(0, 3)));
                    myvalue = GetFigures(Newx) + Digit13 + myvalue;
                    break;
            }

            #endregion
            // The result is padded with a space on each side so that callers can concatenate
            // pieces. ShamsiDateNoDayToString relies on the trailing space when it cuts off the
            // last character.
            string myreturn = " " + myvalue + " ";

            // A single pass turns each pair of spaces left by nested calls and padding into one
            // space.
            myreturn = myreturn.Replace("  ", " ");

            return myreturn;

        }
        ////////////////////////////////////////////////////////
        public string RetFormatStringOfTedad(String text1)
        {
            // Picks a .NET numeric format string from the first three digits after the '/' decimal
            // mark. "000" gives N0; otherwise a leading "00" gives N2; otherwise a leading "0"
            // gives N1; anything else keeps N3. For example, "5/250" gives N3 and "5/000" gives
            // N0.
            string MyFormat = "N3";

            try
            {
                // If there is no '/', IndexOf returns -1, so the checks read the first characters
                // of the whole string. Too few characters make Substring throw, and the empty
                // finally lets that exception reach the caller.
                if (text1.Substring(text1.IndexOf('/') + 1, 3) == "000")
                {
                    MyFormat = "N0";
                }
                else
                    if (text1.Substring(text1.IndexOf('/') + 1, 2) == "00")
                    {
                        MyFormat = "N2";
                    }
                    else
                        if (text1.Substring(text1.IndexOf('/') + 1, 1) == "0")
                        {
                            MyFormat = "N1";
                        }
            }
            finally
            { }

            return MyFormat;

        }
        ////////////////////////////////////////////////////////
        public string RetFormatStringOfValue(String text1)
        {
            // Returns the shortest Nk format (k from 0 to 6) that keeps every nonzero digit among
            // the six digits after '/'. For example, "3/125000" has zeros in positions 4–6 only,
            // so it gives N3. The input needs at least six characters after '/', or Substring
            // throws.
            string MyFormat = "N6";

            try
            {
                // Each later branch checks a shorter tail of the six digits, so the first match
                // gives the fewest decimals needed.
                if (text1.Substring(text1.IndexOf('/') + 1, 6) == "000000")
                {
                    MyFormat = "N0";
                }
                else if (text1.Substring(text1.IndexOf('/') + 2, 5) == "00000")
                {
                    MyFormat = "N1";
                }
                else if (text1.Substring(text1.IndexOf('/') + 3, 4) == "0000")
                {
                    MyFormat = "N2";
                }
                else if (text1.Substring(text1.IndexOf('/') + 4, 3) == "000")
                {
                    MyFormat = "N3";
                }
                else if (text1.Substring(text1.IndexOf('/') + 5, 2) == "00")
                {
                    MyFormat = "N4";
                }
                else if (text1.Substring(text1.IndexOf('/') + 6, 1) == "0")
                {
                    MyFormat = "N5";
                }
                else MyFormat = "N6";
                
            }
            finally
            { }

            return MyFormat;

        }
        ////////////////////////////////////////////////////////
        public decimal RetFormatStringOfDecimal(decimal MyValue)
        {
            // Returns MyValue with trailing fractional zeros removed and at most six decimals. The
            // N6 result computed here is the fallback when the fraction has more than six digits,
            // because no switch case matches and MyFormat keeps this text.
            decimal RetValue; RetValue = 0;

            string MyFormat ;
            MyFormat = String.Format("{0:N6}", MyValue);
            RetValue = Convert.ToDecimal(MyFormat);

            // Decimal's ToString keeps the value's scale, so 2.500m yields three fraction digits.
            // The search uses '/', so this relies on a culture whose decimal separator is '/'.
            String text1 = MyValue.ToString();

            // If no '/' is found, the value goes to the N0 branch below and is rounded to a whole
            // number.
            if (text1.IndexOf('/') > 0)
            {

                // LenDcm is the number of digits after the separator. For example, "2/500" gives
                // 3.
                int LenDcm = text1.Length - text1.IndexOf('/') - 1;

                try
                {
                    // Each case tests progressively shorter zero tails, as in
                    // RetFormatStringOfValue. For example, with LenDcm 3 and "500", "000" fails
                    // but "00" at offset 2 matches, so N1 gives "2/5", which Convert.ToDecimal
                    // reads back as 2.5.
                    switch (LenDcm)
                    {
                        case 6:
                            if (text1.Substring(text1.IndexOf('/') + 1, 6) == "000000")
                            {
                                MyFormat = String.Format("{0:N0}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 2, 5) == "00000")
                            {
                                MyFormat = String.Format("{0:N1}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 3, 4) == "0000")
                            {
                                MyFormat = String.Format("{0:N2}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 4, 3) == "000")
                            {
                                MyFormat = String.Format("{0:N3}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 5, 2) == "00")
                            {
                                MyFormat = String.Format("{0:N4}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 6, 1) == "0")
                            {
                                MyFormat = String.Format("{0:N5}", MyValue);
                            }
                            else MyFormat = String.Format("{0:N6}", MyValue);

                            break;
                        case 5:
                            if (text1.Substring(text1.IndexOf('/') + 1, 5) == "00000")
                            {
                                MyFormat = String.Format("{0:N0}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 2, 4) == "0000")
                            {
                                MyFormat = String.Format("{0:N1}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 3, 3) == "000")
                            {
                                MyFormat = String.Format("{0:N2}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 4, 2) == "00")
                            {
                                MyFormat = String.Format("{0:N3}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 5, 1) == "0")
                            {
                                MyFormat = String.Format("{0:N4}", MyValue);
                            }
                            else MyFormat = String.Format("{0:N5}", MyValue);

                            break;
                        case 4:
                            if (text1.Substring(text1.IndexOf('/') + 1, 4) == "0000")
                            {
                                MyFormat = String.Format("{0:N0}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 2, 3) == "000")
                            {
                                MyFormat = String.Format("{0:N1}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 3, 2) == "00")
                            {
                                MyFormat = String.Format("{0:N2}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 4, 1) == "0")
                            {
                                MyFormat = String.Format("{0:N3}", MyValue);
                            }
                            else MyFormat = String.Format("{0:N4}", MyValue);

                            break;
                        case 3:
                            if (text1.Substring(text1.IndexOf('/') + 1, 3) == "000")
                            {
                                MyFormat = String.Format("{0:N0}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 2, 2) == "00")
                            {
                                MyFormat = String.Format("{0:N1}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 3, 1) == "0")
                            {
                                MyFormat = String.Format("{0:N2}", MyValue);
                            }
                            else MyFormat = String.Format("{0:N3}", MyValue);

                            break;
                        case 2:
                            if (text1.Substring(text1.IndexOf('/') + 1, 2) == "00")
                            {
                                MyFormat = String.Format("{0:N0}", MyValue);
                            }
                            else if (text1.Substring(text1.IndexOf('/') + 2, 1) == "0")
                            {
                                MyFormat = String.Format("{0:N1}", MyValue);
                            }
                            else MyFormat = String.Format("{0:N2}", MyValue);

                            break;
                        case 1:
                            if (text1.Substring(text1.IndexOf('/') + 1, 1) == "0")
                            {
                                MyFormat = String.Format("{0:N0}", MyValue);
                            }
                            else MyFormat = String.Format("{0:N1}", MyValue);

                            break;

                    }
                }
                finally
                { }
            }
            else
            {
                // Group separators from N0 are accepted back by Convert.ToDecimal under the same
                // current culture.
                MyFormat = String.Format("{0:N0}", MyValue);
                RetValue = Convert.ToDecimal(MyFormat);
                return RetValue;
            }

            // Converts the chosen formatted text back to a decimal. A fraction longer than six
            // digits reaches here with the earlier N6 text, so it comes back rounded to six
            // decimals.
            RetValue = Convert.ToDecimal(MyFormat);

            return RetValue;

        }
        ////////////////////////////////////////////////////////
        public string CurrentTimeLong()
        {
            // Builds "HH:mm:ss" from the current local time, padding each part to two digits. For
            // example, 9:05:07 gives "09:05:07".
            string CurrentTime = "";
            // DateTime.Now is read separately for the hour, minute and second.
            string myHour = Convert.ToString(DateTime.Now.Hour);
            string myMin = Convert.ToString(DateTime.Now.Minute);
            string mySec = Convert.ToString(DateTime.Now.Second);


            if (myHour.Length == 1)
                myHour = "0" + myHour;
            if (myHour.Length == 0)
                myHour = "00";
            if (myMin.Length == 1)
                myMin = "0" + myMin;
            if (myMin.Length == 0)
                myMin = "00";
            if (mySec.Length == 1)
                mySec = "0" + mySec;
            if (mySec.Length == 0)
                mySec = "00";

            CurrentTime = myHour + ":" + myMin + ":" + mySec;

            return CurrentTime;
        }
        ////////////////////////////////////////////////////////
        public string CurrentTimeLong_AmPm()
        {
            string CurrentTime = "";
            string AmPm = "قبل از ظهر";
            string myHour = Convert.ToString(DateTime.Now.Hour);
            string myMin = Convert.ToString(DateTime.Now.Minute);
            string mySec = Convert.ToString(DateTime.Now.Second);

            // Hours 0–11 keep the default before-noon label; 12–23 switch to the after-noon label.
            if (Convert.ToInt32(myHour) >= 12)
            {
                AmPm = "بعد از ظهر";
            }
            // Maps the 24-hour value to 1–12: 0 becomes 12, 12 stays 12 and 13 becomes 1, using (h
            // + 11) % 12 + 1.
            myHour = ((Convert.ToInt32(myHour) + 11) % 12 + 1).ToString();
            
            if (myHour.Length == 1)
                myHour = "0" + myHour;
            if (myHour.Length == 0)
                myHour = "00";
            if (myMin.Length == 1)
                myMin = "0" + myMin;
            if (myMin.Length == 0)
                myMin = "00";
            if (mySec.Length == 1)
                mySec = "0" + mySec;
            if (mySec.Length == 0)
                mySec = "00";

            CurrentTime = myHour + ":" + myMin + ":" + mySec + "   " + AmPm ;

            return CurrentTime;
        }
        ////////////////////////////////////////////////////////
        
        public string MiladiToGhamari(DateTime MiladiDate)
        {
            // Like MiladiToShamsi but for the Hijri calendar: a zero-padded "yyyy/MM/dd" string.
            // HijriCalendar applies its HijriAdjustment, which can shift the day.
            HijriCalendar hc = new HijriCalendar ();

            string Year = hc.GetYear(MiladiDate).ToString();
            string Month = hc.GetMonth(MiladiDate).ToString();
            if (Month.Length == 1) Month = "0" + Month;
            string day = hc.GetDayOfMonth(MiladiDate).ToString();
            if (day.Length == 1) day = "0" + day;

            return Year + "/" + Month + "/" + day;

        }
        //////////////////////////////////////////////////////
        public string MiladiToShamsiString(DateTime MiladiDate)
        {
            // Builds a Persian long date: weekday name, two-digit day, " , ", month name, " , ",
            // year. Because each month string starts with its own space, a double space follows
            // the first comma.
            string RetValue = "";
            PersianCalendar pc = new PersianCalendar();

            switch ((int)pc.GetDayOfWeek(MiladiDate ))
            {
                case (int)System.DayOfWeek.Friday:
                    RetValue = "جمعه ";
                    break;
                
                case (int)System.DayOfWeek.Monday:
                    RetValue = "دوشنبه ";
                    break;

                case (int)System.DayOfWeek.Saturday:
                    RetValue = "شنبه ";
                    break;

                case (int)System.DayOfWeek.Sunday:
                    RetValue = "یکشنبه ";
                    break;

                case (int)System.DayOfWeek.Thursday:
                    RetValue = "پنج شنبه ";
                    break;

                case (int)System.DayOfWeek.Tuesday:
                    RetValue = "سه شنبه ";
                    break;

                case (int)System.DayOfWeek.Wednesday:
                    RetValue = "چهار شنبه ";
                    break;
             
                
            }

            // Only the day is zero-padded. The year is appended unpadded and the month appears as
            // a name.
            string day = pc.GetDayOfMonth(MiladiDate).ToString();
            if (day.Length == 1) day = "0" + day;


            RetValue = RetValue + day + " , ";


            // Cases 1–12 cover every Persian month, so a name is always added.
            switch (pc.GetMonth(MiladiDate))
            {
                case 1:
                    RetValue = RetValue + " فروردین";
                    break;
                case 2:
                    RetValue = RetValue + " اردیبهشت"; 
                    break;

                case 3:
                    RetValue = RetValue + " خرداد"; 
                    break;

                case 4:
                    RetValue = RetValue + " تیر"; 
                    break;

                case 5:
                    RetValue = RetValue + " مرداد"; 
                    break;

                case 6:
                    RetValue = RetValue + " شهریور"; 
                    break;

                case 7:
                    RetValue = RetValue + " مهر"; 
                    break;

                case 8:
                    RetValue = RetValue + " آبان"; 
                    break;

                case 9:
                    RetValue = RetValue + " آذر"; 
                    break;

                case 10:
                    RetValue = RetValue + " دی"; 
                    break;

                case 11:
                    RetValue = RetValue + " بهمن"; 
                    break;

                case 12:
                    RetValue = RetValue + " اسفند"; 
                    break;
            }

            // The year is written in digits, unlike ShamsiDateNoDayToString, which spells it in
            // words.
            RetValue = RetValue + " , ";

            string Year = pc.GetYear(MiladiDate).ToString();
            RetValue = RetValue +  Year;
            
  
           return RetValue;

        }

        public string ShamsiDateNoDayToString(string ShamsiDate)
        {
           

            // Writes a Persian "yyyy/MM/dd" string fully in words: ordinal day, month name with
            // the word for month, and the year spelled out. Fixed positions apply as in
            // ShamsiToMiladi, but nothing is validated, so a short string throws.
            string RetValue = "";

            // GetFigures strips leading zeros first, so "05" is spelled as 5.
            string myday = GetFigures(ShamsiDate.Substring (8,2));
            // Drops the trailing pad space that GetFigures adds and appends the ordinal suffix
            // directly to the last word. The leading pad space stays.
            string Lday = (myday.Substring(0 , myday.Length - 1)) + "م";

            RetValue = RetValue + Lday + " ";

            string MyMonth ="" ;
    
                    // A month number outside 1–12 leaves MyMonth empty, and the output then has
                    // only the extra space.
                    switch (Convert.ToInt32 (ShamsiDate.Substring (5,2)))
                    {
                        case 1:
                            MyMonth = "فروردین ماه";
                             break;
                        case 2:
                            MyMonth = "اردیبهشت ماه";
                             break;

                        case 3:
                            MyMonth = "خرداد ماه";
                             break;

                        case 4:
                            MyMonth = "تیر ماه";
                             break;

                        case 5:
                            MyMonth = "مرداد ماه";
                             break;

                        case 6:
                            MyMonth = "شهریور ماه";
                             break;

                        case 7:
                            MyMonth = "مهر ماه";
                             break;

                        case 8:
                            MyMonth = "آبان ماه";
                             break;

                        case 9:
                            MyMonth = "آذر ماه";
                             break;

                        case 10:
                            MyMonth = "دی ماه";
                             break;

                        case 11:
                            MyMonth = "بهمن ماه";
                             break;

                        case 12:
                            MyMonth = "اسفند ماه";
                             break;
                    }

                    RetValue = RetValue + MyMonth + " ";

                    // The year is spelled through GetFigures. A four-digit year goes through the
                    // thousand branch.
                    string myYear = GetFigures(ShamsiDate.Substring (0,4));
                    RetValue = RetValue + myYear;
                    // Collapses the doubled spaces produced where GetFigures padding meets the
                    // separators added here.
                    RetValue = RetValue.Replace("  " , " ");

            return RetValue;

        }

        public string MiladiToGhamariString(DateTime MiladiDate)
        {
            // Same layout as MiladiToShamsiString but with Hijri day, month and year. The Persian
            // weekday names are reused because the weekday does not depend on the calendar.
            string RetValue = "";
            HijriCalendar hc = new HijriCalendar();

            // A calendar's GetDayOfWeek returns the same weekday as the DateTime, so this matches
            // MiladiToShamsiString for the same date.
            switch ((int)hc.GetDayOfWeek(MiladiDate))
            {
                case (int)System.DayOfWeek.Friday:
                    RetValue = "جمعه ";
                    break;
                
                case (int)System.DayOfWeek.Monday:
                    RetValue = "دوشنبه ";
                    break;

                case (int)System.DayOfWeek.Saturday:
                    RetValue = "شنبه ";
                    break;

                case (int)System.DayOfWeek.Sunday:
                    RetValue = "یکشنبه ";
                    break;

                case (int)System.DayOfWeek.Thursday:
                    RetValue = "پنج شنبه ";
                    break;

                case (int)System.DayOfWeek.Tuesday:
                    RetValue = "سه شنبه ";
                    break;

                case (int)System.DayOfWeek.Wednesday:
                    RetValue = "چهار شنبه ";
                    break;
             
                
            }

            string day = hc.GetDayOfMonth(MiladiDate).ToString();
            if (day.Length == 1) day = "0" + day;


            RetValue = RetValue + day + " , ";

            // Hijri month names in order, from the first month at 1 to the twelfth at 12.
            switch (hc.GetMonth(MiladiDate))
            {
                case 1:
                    RetValue = RetValue + " محرم";
                    break;
                case 2:
                    RetValue = RetValue + " صفر"; 
                    break;

                case 3:
                    RetValue = RetValue + " ربیع الاول"; 
                    break;

                case 4:
                    RetValue = RetValue + " ربیع الثانی" ; 
                    break;

                case 5:
                    RetValue = RetValue + " جمادی الاول" ; 
                    break;

                case 6:
                    RetValue = RetValue + " جمادی الثانی" ; 
                    break;

                case 7:
                    RetValue = RetValue + " رجب"; 
                    break;

                case 8:
                    RetValue = RetValue + " شعبان" ; 
                    break;

                case 9:
                    RetValue = RetValue + " رمضان"; 
                    break;

                case 10:
                    RetValue = RetValue + " شوال" ; 
                    break;

                case 11:
                    RetValue = RetValue + " ذیقعده" ; 
                    break;

                case 12:
                    RetValue = RetValue + " ذیحجه"; 
                    break;
            }

            RetValue = RetValue + " , ";

            string Year = hc.GetYear(MiladiDate).ToString();
            RetValue = RetValue +  Year;
            
  
           return RetValue;

        }
        ////////////////////////////////////////////////////////
        public string MiladidateString(DateTime MiladiDate)
        {
            // English long date without zero padding. DayOfWeek.ToString gives the enum name, such
            // as "Monday", and the day is written as plain digits.
            string RetVal = "";
            // The day comes before the month name, so a date reads as weekday, comma, day, month.
            RetVal = RetVal + MiladiDate.DayOfWeek.ToString() + " , " + MiladiDate.Day.ToString () + " ";

           switch (MiladiDate.Month)
            {
                case 1:
                    RetVal += "January ";
                    break;
                case 2:
                    RetVal +=  "February ";
                    break;

                case 3:
                    RetVal +=  "March ";
                    break;

                case 4:
                    RetVal +=  "April ";
                    break;

                case 5:
                    RetVal +=  "May ";
                    break;

                case 6:
                    RetVal +=  "June ";
                    break;

                case 7:
                    RetVal +=  "July ";
                    break;

                case 8:
                    RetVal +=  "August ";
                    break;

                case 9:
                    RetVal +=  "September ";
                    break;

                case 10:
                    RetVal +=  "October ";
                    break;

                case 11:
                    RetVal +=  "November ";
                    break;

                case 12:
                    RetVal += "December ";
                    break;
            }

            // Each month name carries a trailing space, so a space is left before " , ".
            RetVal = RetVal + " , " + MiladiDate.Year.ToString ();

            return RetVal;
        }

        //////////////////////////////////////////////////////
        public int ReadConfig(string SubKey, string KeyName, out string StrOut)
        {
            // Reads a string value under HKLM. The status code tells callers what failed: 0 means
            // success and StrOut holds the text; 1 means the subkey is missing; 2 means the value
            // exists but is empty; 3 means the value is absent; 4 means any exception. StrOut is
            // "" on every path other than 0.
            RegistryKey regkey = Registry.LocalMachine;
            StrOut = "";
            try
            {
                // SubKey is a full path relative to HKLM and is opened read-only.
                regkey = regkey.OpenSubKey(SubKey);
                if (regkey == null)
                {
                    // OpenSubKey returns null for a missing key, so there is no handle to close.
                    return 1;
                }
                if (regkey.GetValue(KeyName) != null)
                {
                    String temp = regkey.GetValue(KeyName).ToString();
                    regkey.Close();
                    // An empty value is reported separately from an absent one, and the key is
                    // already closed at this point.
                    if (temp == "")
                    {
                        return 2;
                    }
                    StrOut = temp;
                    return 0;
                }
                else
                {
                    regkey.Close();
                    return 3;
                }
            }
            catch
            {
                // Covers errors such as missing read permission. When the handle was opened before
                // the throw, it is not closed on this path.
                return 4;
            }

        }
        //////////////////////////////////////////////////////
        public int WriteConfig(string SubKey, string KeyName, string StrIn)
        {
            // Writes a string value to an existing key under HKLM and returns 0 on success, 1 if
            // the key is missing, or 2 on any exception. Unlike CreateNewValue, it never creates
            // the key.
            RegistryKey regkey = Registry.LocalMachine;
            try
            {
                // Opening for write needs write access to the key. Without it, OpenSubKey throws
                // and the method returns 2.
                regkey = regkey.OpenSubKey(SubKey, true);
                if (regkey == null)
                {
                    return 1;
                }
                // SetValue with a string argument stores REG_SZ and overwrites any existing value
                // of that name.
                regkey.SetValue(KeyName, StrIn);
                regkey.Close();
                return 0;
            }
            catch
            {
                regkey.Close();
                // If opening threw, regkey still refers to the LocalMachine root, and that handle
                // is the one closed here.
                return 2;
            }

        }
        //////////////////////////////////////////////////////
        // Create New value in registry 
        //////////////////////////////////////////////////////
        private const string APPRegPath = @"SOFTWARE\Sample Vendor\";
        /// <summary>
        /// Unlike ReadConfig and WriteConfig, SubKey here is relative to the fixed application path
        /// under HKLM\SOFTWARE. Returns 0 on success, 1 if the reopened key is null, or 2 on any
        /// exception.
        /// </summary>
        public int CreateNewValue(string SubKey, string val_name, String NewValue)
        {
            RegistryKey regkey = Registry.LocalMachine;

            try
            {
                // CreateSubKey makes every missing level of the path, or opens the key if it
                // exists. The handle it returns is closed at once because the key is reopened on
                // the next line.
                regkey.CreateSubKey(APPRegPath + SubKey).Close();
                // Reopening with writable set to true gives the handle used for SetValue. The
                // LocalMachine root reference is replaced at this point.
                regkey = regkey.OpenSubKey(APPRegPath + SubKey, true);

                if (regkey == null)
                {
                    return 1;
                }

                // RegistryValueKind.String stores REG_SZ explicitly and replaces an existing value
                // of the same name, whatever its earlier kind.
                regkey.SetValue(val_name, NewValue, RegistryValueKind.String);

                regkey.Close();
                return 0;
            }
            catch
            {
                regkey.Close();
                // Any failure, including missing rights to create keys under HKLM, gives 2 after
                // the current handle is closed.
                return 2;
            }

        }
        //////////////////////////////////////////////////////
    }
}
