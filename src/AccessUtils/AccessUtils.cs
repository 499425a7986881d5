/*
 * Builds the empty DataTable shape used for user records, with typed columns for identity, access
 * settings, schedule times and biometric data.
 */
using System.Data;

namespace AccessUtils
{
    public static class AccessUtils
    {
        // The user information that a device hands back: one column for each user field of DeviceConnection's user calls.
        public static DataTable GenerateUserInformationTable()
        {
            // Each call returns a new table, so callers can fill it without touching another
            // caller's rows. Added values must convert to each column's type, or the add throws.
            DataTable table = new DataTable("UserInformation");
            table.Columns.Add("EnrollNumber", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Password", typeof(string));
            table.Columns.Add("Privilege", typeof(int));
            table.Columns.Add("Enabled", typeof(bool));
            table.Columns.Add("CardNumber", typeof(string));
            table.Columns.Add("CardCustomID", typeof(int));
            table.Columns.Add("HasAccess", typeof(bool));
            table.Columns.Add("Group", typeof(string));
            table.Columns.Add("ScheduleGroup", typeof(int));
            table.Columns.Add("StartTime", typeof(string));
            table.Columns.Add("EndTime", typeof(string));
            table.Columns.Add("NumberOfFingers", typeof(int));
            // Fingerprint and face templates are held as raw bytes, while Palm is a string column.
            table.Columns.Add("FingerPrints", typeof(byte[]));
            table.Columns.Add("Faces", typeof(byte[]));
            table.Columns.Add("Palm", typeof(string));
            return table;
        }
    }
}
