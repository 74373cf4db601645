/*
 * Looks up the dbo.DashboardRemoteDevices row for one AndroidDeviceId and copies its
 * AndroidDeviceId, TabadolKey and IsActive into a DashboardRemoteDevicesDATA. The constructor
 * reads the MyConstring connection string once, and each lookup opens and disposes its own
 * connection. A missing row and a failed database step both come back as null instead of an
 * exception.
 */
using System;
using System.Web;
using BridaRel.DATA;
using System.Data.SqlClient;

namespace BridaRel.DA
{
    public class DashboardRemoteDevicesDA
    {

        string _ConSTR = "";

        public DashboardRemoteDevicesDA()
        {

            // If the MyConstring entry is missing, the indexer yields null and reading
            // ConnectionString throws, so the failure shows up when the object is built, not at
            // query time.
            _ConSTR = System.Configuration.ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;

        }

        public DashboardRemoteDevicesDATA GetDashboardRemoteDevice(string AndroidDeviceId)
        {
            DashboardRemoteDevicesDATA Device = new DashboardRemoteDevicesDATA();

            using (SqlConnection cn = new SqlConnection(_ConSTR))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.CommandType = System.Data.CommandType.Text;
                    cm.CommandText = "SELECT     AndroidDeviceId, TabadolKey, ISNULL(IsActive, '') AS IsActive " +
                                     " FROM         dbo.DashboardRemoteDevices " +
                                     " WHERE     (AndroidDeviceId = @AndroidDeviceId)";
                    cm.Parameters.Clear();
                    cm.Parameters.AddWithValue("AndroidDeviceId", AndroidDeviceId);
                    try
                    {
                        cn.Open();
                        using (SqlDataReader oReader = cm.ExecuteReader())
                        {
                            // The result of Read is not checked. When no row matches there is no
                            // current row, so the first IsDBNull call throws and the catch below
                            // turns that into a null result.
                            oReader.Read();

                            int colAndroidDeviceId = oReader.GetOrdinal("AndroidDeviceId");
                            int colTabadolKey = oReader.GetOrdinal("TabadolKey");
                            int colIsActive = oReader.GetOrdinal("IsActive");

                            if (!oReader.IsDBNull(colAndroidDeviceId)) Device.AndroidDeviceId = Convert.ToString(oReader[colAndroidDeviceId]);
                            if (!oReader.IsDBNull(colTabadolKey)) Device.TabadolKey = Convert.ToString(oReader[colTabadolKey]);
                            if (!oReader.IsDBNull(colIsActive)) Device.IsActive = Convert.ToBoolean(oReader[colIsActive]);

                        }
                    }
                    catch (Exception)
                    {
                        // Callers cannot tell an unknown device from a connection or conversion
                        // error, because both end here as null.
                        Device = null;
                    }
                }
            }
            return Device;
        }

    }
}
