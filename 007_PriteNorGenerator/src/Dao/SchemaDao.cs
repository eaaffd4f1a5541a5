/*
 * Opens a new OLE DB connection on each call, reads the one schema rowset chosen by a schema GUID
 * and restriction array, and disposes the connection before returning it.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace PriteNor.Generator.Dao
{
    public class SchemaDao
    {
        public DataTable GetSchema(string connectionString, Guid type, object[] restrictions)
        {
            
            DataTable table = null;
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                conn.Open();
                table = conn.GetOleDbSchemaTable(type, restrictions);
            }
            return table;
        }
    }
}
