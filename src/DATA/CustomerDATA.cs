/*
 * Holds one customer record as a plain mutable object: each public property reads and writes its
 * own private field with no checks, conversion or side effects. Nothing in the class links one
 * value to another, so a caller that changes one name, code or amount must set any related ones
 * itself. Unset members keep the language defaults: null for strings, zero for numbers, false for
 * flags and DateTime.MinValue for ContactDate.
 */
using System;

namespace BridaRel.DATA
{
    public class CustomerDATA
    {
        #region [ - public properties - ]

        /// <summary>
        /// Zero until assigned; the class neither generates nor checks this identifier, so a fresh
        /// instance carries 0 until a caller sets it.
        /// </summary>
        private int _CustomerId;
        public int CustomerId
        {
            get { return _CustomerId; }
            set { _CustomerId = value; }
        }

        /// <summary>
        /// Any string is kept, including null or empty, and nothing here stops two instances from
        /// carrying the same code.
        /// </summary>
        private string _CustomerCode;
        public string CustomerCode
        {
            get { return _CustomerCode; }
            set { _CustomerCode = value; }
        }

        private string _FirstName;
        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        private string _LastName;
        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }

        /// <summary>
        /// Stored on its own: after FirstName = "A" and LastName = "B", FullName is still null
        /// unless it is assigned too, because neither setter touches it.
        /// </summary>
        private string _FullName;
        public string FullName
        {
            get { return _FullName; }
            set { _FullName = value; }
        }

        private string _AliasName;
        public string AliasName
        {
            get { return _AliasName; }
            set { _AliasName = value; }
        }

        /// <summary>
        /// The six code strings from here on are kept side by side with no format check and no rule
        /// tying the Bed set to the Bes set.
        /// </summary>
        private string _Col_Code_Bed;
        public string Col_Code_Bed
        {
            get { return _Col_Code_Bed; }
            set { _Col_Code_Bed = value; }
        }

        private string _Moien_Code_Bed;
        public string Moien_Code_Bed
        {
            get { return _Moien_Code_Bed; }
            set { _Moien_Code_Bed = value; }
        }

        private string _Tafzili_Code_Bed;
        public string Tafzili_Code_Bed
        {
            get { return _Tafzili_Code_Bed; }
            set { _Tafzili_Code_Bed = value; }
        }

        private string _Col_Code_Bes;
        public string Col_Code_Bes
        {
            get { return _Col_Code_Bes; }
            set { _Col_Code_Bes = value; }
        }

        private string _Moien_Code_Bes;
        public string Moien_Code_Bes
        {
            get { return _Moien_Code_Bes; }
            set { _Moien_Code_Bes = value; }
        }

        private string _Tafzili_Code_Bes;
        public string Tafzili_Code_Bes
        {
            get { return _Tafzili_Code_Bes; }
            set { _Tafzili_Code_Bes = value; }
        }

        private string _Address;
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        private string _CodePosti;
        public string CodePosti
        {
            get { return _CodePosti; }
            set { _CodePosti = value; }
        }

        private string _ConnectCustMobile;
        public string ConnectCustMobile
        {
            get { return _ConnectCustMobile; }
            set { _ConnectCustMobile = value; }
        }

        private string _ConnectCustName;
        public string ConnectCustName
        {
            get { return _ConnectCustName; }
            set { _ConnectCustName = value; }
        }

        private string _ConnectCustTel;
        public string ConnectCustTel
        {
            get { return _ConnectCustTel; }
            set { _ConnectCustTel = value; }
        }

        /// <summary>
        /// A value type, so an unset date reads as DateTime.MinValue rather than null; a check for
        /// "no date given" has to compare against that default.
        /// </summary>
        private DateTime _ContactDate;
        public DateTime ContactDate
        {
            get { return _ContactDate; }
            set { _ContactDate = value; }
        }

        private string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private string _EconomicCode;
        public string EconomicCode
        {
            get { return _EconomicCode; }
            set { _EconomicCode = value; }
        }

        /// <summary>
        /// Kept as any string; no address format check is made here.
        /// </summary>
        private string _Email;
        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        /// <summary>
        /// A decimal with no range check, so zero and negative values are kept as given;
        /// FactOutOfEtebar below is a separate flag that this class never compares with it.
        /// </summary>
        private decimal _Etebar;
        public decimal Etebar
        {
            get { return _Etebar; }
            set { _Etebar = value; }
        }

        private bool _FactOutOfEtebar;
        public bool FactOutOfEtebar
        {
            get { return _FactOutOfEtebar; }
            set { _FactOutOfEtebar = value; }
        }

        private string _FaxNo;
        public string FaxNo
        {
            get { return _FaxNo; }
            set { _FaxNo = value; }
        }

        private decimal _FirstBedBes;
        public decimal FirstBedBes
        {
            get { return _FirstBedBes; }
            set { _FirstBedBes = value; }
        }

        private bool _Foroosh;
        public bool Foroosh
        {
            get { return _Foroosh; }
            set { _Foroosh = value; }
        }

        private bool _InBlackList;
        public bool InBlackList
        {
            get { return _InBlackList; }
            set { _InBlackList = value; }
        }

        /// <summary>
        /// Like the other flags here it starts false, so a newly created instance reads as inactive
        /// until IsActive is set to true.
        /// </summary>
        private bool _IsActive;
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }

        private string _Job;
        public string Job
        {
            get { return _Job; }
            set { _Job = value; }
        }

        private bool _Kharid;
        public bool Kharid
        {
            get { return _Kharid; }
            set { _Kharid = value; }
        }

        /// <summary>
        /// Latitude and Longitude have no range check, so values outside -90..90 or -180..180 are
        /// stored as given, and an unset pair reads as 0, 0.
        /// </summary>
        private decimal _Latitude;
        public decimal Latitude
        {
            get { return _Latitude; }
            set { _Latitude = value; }
        }

        private decimal _Longitude;
        public decimal Longitude
        {
            get { return _Longitude; }
            set { _Longitude = value; }
        }

        /// <summary>
        /// Stored directly; it is not derived from FirstBedBes or any other amount, so it changes
        /// only when assigned.
        /// </summary>
        private decimal _Mandeh;
        public decimal Mandeh
        {
            get { return _Mandeh; }
            set { _Mandeh = value; }
        }

        /// <summary>
        /// MasirId and SellTypeId are plain integers with no check that they match any other
        /// record; zero is their unassigned value.
        /// </summary>
        private int _MasirId;
        public int MasirId
        {
            get { return _MasirId; }
            set { _MasirId = value; }
        }

        /// <summary>
        /// Negative values are not rejected.
        /// </summary>
        private int _MohlatTasviyeh;
        public int MohlatTasviyeh
        {
            get { return _MohlatTasviyeh; }
            set { _MohlatTasviyeh = value; }
        }

        /// <summary>
        /// Held as a string, so leading zeros survive, for example "0012" stays four characters,
        /// where an int would keep only 12; no length or digit check is made.
        /// </summary>
        private string _NationCode;
        public string NationCode
        {
            get { return _NationCode; }
            set { _NationCode = value; }
        }

        private string _OfficeMobile;
        public string OfficeMobile
        {
            get { return _OfficeMobile; }
            set { _OfficeMobile = value; }
        }

        private string _OfficeTel;
        public string OfficeTel
        {
            get { return _OfficeTel; }
            set { _OfficeTel = value; }
        }

        private bool _Personel;
        public bool Personel
        {
            get { return _Personel; }
            set { _Personel = value; }
        }

        /// <summary>
        /// A decimal with no range or sign check.
        /// </summary>
        private decimal _Porsant;
        public decimal Porsant
        {
            get { return _Porsant; }
            set { _Porsant = value; }
        }

        private int _SellTypeId;
        public int SellTypeId
        {
            get { return _SellTypeId; }
            set { _SellTypeId = value; }
        }

        private bool _Vaseteh;
        public bool Vaseteh
        {
            get { return _Vaseteh; }
            set { _Vaseteh = value; }
        }

        private string _WebSite;
        public string WebSite
        {
            get { return _WebSite; }
            set { _WebSite = value; }
        }
        #endregion
    }
}
