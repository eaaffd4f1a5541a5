/*
 * Contract for reading database schema through a connection string as catalogs, tables and
 * columns; the cascade form also fills each catalog's tables and columns.
 */
using PriteNor.Generator.Entity;
using System.Collections.Generic;

namespace PriteNor.Generator.Contract
{
    public interface ISchemaService
    {
        IList<Catalog> GetCascadeCatalogs(string connectionString);

        IList<Catalog> GetCatalogs(string connectionString);

        IList<Column> GetColumns(string connectionString, string catalogName, string tableName);

        IList<Table> GetTables(string connectionString, string catalogName);
    }
}
