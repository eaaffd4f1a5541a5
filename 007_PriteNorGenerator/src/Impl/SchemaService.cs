/*
 * Reads OLE DB schema rowsets through SchemaDao and maps them to Catalog, Table and Column models.
 * Each rowset read opens its own connection. GetColumns makes three reads per table plus one
 * provider types read per column, so GetCascadeCatalogs makes many round trips. Aliases come from
 * ToPascal, an empty provider description falls back to DescriptionDicts keyed by alias, and
 * TypeDicts renames provider type names. SchemaDao, DescriptionDicts and TypeDicts must be set
 * before use, since each is dereferenced unchecked.
 */
using PriteNor.Core.Utilities;
using PriteNor.Generator.Contract;
using PriteNor.Generator.Dao;
using PriteNor.Generator.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace PriteNor.Generator.Impl
{
    public class SchemaService : ISchemaService
    {
        /// <summary>
        /// Backup descriptions keyed by Pascal alias, used only when the provider's description is
        /// null, empty or whitespace.
        /// </summary>
        public IDictionary<string, string> DescriptionDicts
        {
            get;
            set;
        }

        public SchemaDao SchemaDao
        {
            get;
            set;
        }

        /// <summary>
        /// Maps provider Type_Name values to the names stored in Column.Type; names that are not
        /// keys here pass through unchanged.
        /// </summary>
        public IDictionary<string, string> TypeDicts
        {
            get;
            set;
        }

        public IList<Catalog> GetCascadeCatalogs(string connectionString)
        {
            // Changes the catalogs that GetCatalogs returned in place, filling tables for each
            // catalog and then columns for each table.
            IList<Catalog> catalogs = this.GetCatalogs(connectionString);
            foreach (var catalog in catalogs)
            {
                catalog.Tables = this.GetTables(connectionString, catalog.Name);
                foreach (var table in catalog.Tables)
                {
                    table.Columns = this.GetColumns(connectionString, catalog.Name, table.Name);
                }
            }
            return catalogs;
        }

        public IList<Catalog> GetCatalogs(string connectionString)
        {
            IList<Catalog> catalogs = new List<Catalog>();
            // With no restrictions, the rowset lists every catalog the provider exposes.
            DataTable schema = this.SchemaDao.GetSchema(connectionString, OleDbSchemaGuid.Catalogs, null);
            foreach (DataRow row in schema.Rows)
            {
                Catalog catalog = new Catalog()
                {
                    Name = row.Field<string>("Catalog_Name"),
                    Description = row.Field<string>("Description")
                };
                catalogs.Add(catalog);
            }
            return catalogs;
        }

        public IList<Column> GetColumns(string connectionString, string catalogName, string tableName)
        {
            IList<Column> columns = new List<Column>();
            // Both key lists are read before the columns so that each column can be flagged in one
            // pass.
            IList<string> primaryKeys = this.GetPrimaryKeys(connectionString, catalogName, tableName);
            IList<string> foreignKeys = this.GetForeignKeys(connectionString, catalogName, tableName);
            // Restrictions follow the COLUMNS rowset order of catalog, schema and table; a null
            // schema matches any schema.
            DataTable schema = this.SchemaDao.GetSchema(connectionString, OleDbSchemaGuid.Columns, new object[]
			{
				catalogName,
				null,
				tableName
			});
            foreach (DataRow row in schema.Rows)
            {
                Column column = new Column();
                column.Name = row.Field<string>("Column_Name");
                column.Alias = column.Name.ToPascal();
                column.Type = this.GetDataType(connectionString, row.Field<int>("Data_Type"));
                column.Description = row.Field<string>("Description");
                // The dictionary is checked only after the provider's own description turns out to
                // be blank.
                if (string.IsNullOrWhiteSpace(column.Description) && this.DescriptionDicts.ContainsKey(column.Alias))
                {
                    column.Description = this.DescriptionDicts[column.Alias];
                }
                column.Length = row.Field<long?>("Character_Maximum_Length");
                column.Nullable = row.Field<bool>("Is_Nullable");
                column.DefaultValue = row.Field<string>("Column_Default");
                column.Sequence = row.Field<long>("Ordinal_Position");
                // List.Contains compares names exactly and case-sensitively, and a column that is
                // both primary and foreign gets both flags.
                column.Primary = primaryKeys.Contains(column.Name);
                column.Foreign = foreignKeys.Contains(column.Name);
                columns.Add(column);
            }
            return columns;
        }

        private string GetDataType(string connectionString, int nativeType)
        {
            // Stays empty when the provider lists no type for nativeType.
            string type = "";
            DataTable schema = this.SchemaDao.GetSchema(connectionString, OleDbSchemaGuid.Provider_Types, null);
            // Filters the provider types rowset in memory with a DataTable expression, e.g.
            // nativeType 7 gives "Data_Type = 7"; when several type names share that code, the
            // first row wins.
            DataRow[] rows = schema.Select(string.Format("Data_Type = {0}", nativeType));
            if (rows.Length > 0)
            {
                type = rows[0].Field<string>("Type_Name");
                if (this.TypeDicts.ContainsKey(type))
                {
                    type = this.TypeDicts[type];
                }
            }
            return type;
        }

        /// <summary>
        /// Restricting on the fourth and sixth slots filters by the foreign key table, so these are
        /// this table's referencing columns.
        /// </summary>
        private IList<string> GetForeignKeys(string connectionString, string catalogName, string tableName)
        {
            IList<string> keys = new List<string>();
            DataTable schema = this.SchemaDao.GetSchema(connectionString, OleDbSchemaGuid.Foreign_Keys, new object[]
			{
				null,
				null,
				null,
				catalogName,
				null,
				tableName
			});
            foreach (DataRow row in schema.Rows)
            {
                // One row per referencing column and constraint, so a column in two foreign keys
                // appears twice; the Contains check in GetColumns is unaffected.
                keys.Add(row.Field<string>("FK_Column_Name"));
            }
            return keys;
        }

        private IList<string> GetPrimaryKeys(string connectionString, string catalogName, string tableName)
        {
            IList<string> keys = new List<string>();
            DataTable schema = this.SchemaDao.GetSchema(connectionString, OleDbSchemaGuid.Primary_Keys, new object[]
			{
				catalogName,
				null,
				tableName
			});
            foreach (DataRow row in schema.Rows)
            {
                // One row per key column, so a composite key yields several names.
                keys.Add(row.Field<string>("Column_Name"));
            }
            return keys;
        }

        public IList<Table> GetTables(string connectionString, string catalogName)
        {
            IList<Table> tables = new List<Table>();
            // The fourth restriction slot is the table type, here "Table", which limits rows to
            // that type.
            DataTable schema = this.SchemaDao.GetSchema(connectionString, OleDbSchemaGuid.Tables, new object[]
			{
				catalogName,
				null,
				null,
				"Table"
			});
            foreach (DataRow row in schema.Rows)
            {
                Table table = new Table();
                table.Name = row.Field<string>("Table_Name");
                // Alias is the Pascal form of the name; GeneratorService puts it into paths, and
                // DescriptionDicts is looked up with it.
                table.Alias = table.Name.ToPascal();
                table.Description = row.Field<string>("Description");
                if (string.IsNullOrWhiteSpace(table.Description) && this.DescriptionDicts.ContainsKey(table.Alias))
                {
                    table.Description = this.DescriptionDicts[table.Alias];
                }
                // Left at its default when the provider gives no creation date.
                table.Created = row.Field<DateTime?>("Date_Created").GetValueOrDefault();
                // Kept as null when absent, unlike Created.
                table.Modified = row.Field<DateTime?>("Date_Modified");
                tables.Add(table);
            }
            return tables;
        }
    }
}
