/*
 * Exercises the code generator end to end. One test builds a throwaway MySQL database and checks
 * what SchemaService reads back from it. Another writes a Velocity template into a temporary
 * folder and checks the files GeneratorService renders from it. Two more feed templates straight
 * to NVelocityTemplateEngine. The schema test needs a MySQL server reachable through Server, and
 * it drops and recreates erp_gentest on every run. The file tests use uniquely named temp folders
 * and delete them only when every assertion before the delete has passed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MySqlConnector;
using PriteNor.Bte;
using PriteNor.Generator.Dao;
using PriteNor.Generator.Entity;
using PriteNor.Generator.Impl;
using Xunit;

namespace PriteNor.Tests.Generator
{
    public class GeneratorTests
    {
        /// <summary>
        /// Server names no database, so the setup can drop and create erp_gentest. ConnectionString
        /// adds a provider entry and that database, in the form the service methods take.
        /// </summary>
        private const string Server = "Server=127.0.0.1;User ID=erp;Password=erp;SslMode=None";
        private const string ConnectionString = "Provider=MySqlProv;" + Server + ";Database=erp_gentest";

        /// <summary>
        /// Item refers to its own type, so templates can walk property chains and can test a Child
        /// that is null.
        /// </summary>
        private class Item
        {
            public string Name { get; set; }
            public Item Child { get; set; }
        }

        [Fact]
        public void SchemaServiceReadsKeysTypesAndDescriptions()
        {
            using (var connection = new MySqlConnection(Server))
            {
                connection.Open();
                // The tables cover a table comment and a column comment, a nullable foreign key,
                // and a CSV table with no comment. For the CSV table the assertions below expect
                // no description and no creation time.
                new MySqlCommand(@"DROP DATABASE IF EXISTS erp_gentest; CREATE DATABASE erp_gentest; USE erp_gentest;
                    CREATE TABLE parent (id INT PRIMARY KEY, name VARCHAR(20) NOT NULL COMMENT 'Parent name') COMMENT 'Parents';
                    CREATE TABLE child (id INT PRIMARY KEY, parentId INT NULL, note TEXT, FOREIGN KEY (parentId) REFERENCES parent(id));
                    CREATE TABLE stock (id INT NOT NULL) ENGINE=CSV;", connection).ExecuteNonQuery();
            }
            var service = new SchemaService
            {
                SchemaDao = new SchemaDao(),
                TypeDicts = new Dictionary<string, string> { { "varchar", "string" } },
                DescriptionDicts = new Dictionary<string, string> { { "Id", "Identifier" }, { "Name", "Not used" }, { "Child", "Children" }, { "Parent", "Not used" } }
            };
            Assert.Contains(service.GetCatalogs(ConnectionString), c => c.Name == "erp_gentest");
            var catalog = service.GetCascadeCatalogs(ConnectionString).Single(c => c.Name == "erp_gentest");
            // Tables come back in name order, so index 0 is child, 1 is parent and 2 is stock.
            Assert.Equal(new[] { "child", "parent", "stock" }, catalog.Tables.Select(t => t.Name));
            Assert.Equal(new[] { "Children", "Parents", null }, catalog.Tables.Select(t => t.Description));
            Assert.True(catalog.Tables[0].Created > DateTime.MinValue);
            Assert.Equal(DateTime.MinValue, catalog.Tables[2].Created);

            var parent = catalog.Tables[1].Columns;
            Assert.Equal(new[] { "id", "name" }, parent.Select(c => c.Name));
            // Only varchar is mapped through TypeDicts; int here and text below keep their MySQL
            // names.
            Assert.Equal(new[] { "int", "string" }, parent.Select(c => c.Type));
            Assert.Equal(new[] { "Identifier", "Parent name" }, parent.Select(c => c.Description));
            // Length is read for the VARCHAR(20) column only; the INT column gives null.
            Assert.Equal(new long?[] { null, 20 }, parent.Select(c => c.Length));
            Assert.Equal(new[] { true, false }, parent.Select(c => c.Primary));
            Assert.False(parent[1].Nullable);

            var child = catalog.Tables[0].Columns;
            // Alias upper-cases the first letter, so parentId becomes ParentId.
            Assert.Equal(new[] { "Id", "ParentId", "Note" }, child.Select(c => c.Alias));
            Assert.Equal(new[] { false, true, false }, child.Select(c => c.Foreign));
            Assert.Equal(new[] { false, true, true }, child.Select(c => c.Nullable));
            Assert.Equal(new long[] { 1, 2, 3 }, child.Select(c => c.Sequence));
            Assert.Equal("text", child[2].Type);
        }

        [Fact]
        public void GeneratorWritesAFilePerTemplatePerTable()
        {
            var root = Path.Combine(Path.GetTempPath(), "pritenor-gen-" + Guid.NewGuid().ToString("N"));
            var folder = Path.Combine(root, "templates", "Set", "Solution", "Table");
            Directory.CreateDirectory(folder);
            // The "Other" folder holds no templates, yet GetTemplates still lists it, so templates
            // are the folders directly under TemplatePath.
            Directory.CreateDirectory(Path.Combine(root, "templates", "Other"));
            // The folder and file names "Solution" and "Table" become Shop and the table alias,
            // and .vm is dropped. For UserInfo, $pColumns is mail then name: primary and foreign
            // columns are left out, and the rest are ordered by Sequence (2, 3). $pKey is the
            // primary column.
            File.WriteAllText(Path.Combine(folder, "TableDao.cs.vm"), "$solution.$table.Alias:#foreach($c in $pColumns) $c.Name#end;$pKey.Name");
            var service = new GeneratorService { TemplateEngine = new NVelocityTemplateEngine(), TemplatePath = Path.Combine(root, "templates"), OutputPath = Path.Combine(root, "out") };
            Assert.Equal(new[] { "Other", "Set" }, service.GetTemplates().OrderBy(t => t));

            Func<string, Column[], Table> table = (alias, columns) => new Table { Name = alias.ToLower(), Alias = alias, Columns = columns };
            var tables = new List<Table>
            {
                table("UserInfo", new[] { new Column { Name = "id", Primary = true, Sequence = 1 }, new Column { Name = "name", Sequence = 3 }, new Column { Name = "deptId", Foreign = true, Sequence = 2 }, new Column { Name = "mail", Sequence = 2 } }),
                table("Dept", new[] { new Column { Name = "code", Primary = true } })
            };
            service.GenerateCode(new Dictionary<string, object> { { "tables", tables }, { "template", "Set" }, { "solution", "Shop" } });
            // TrimStart removes a byte order mark the writer may put at the start of the file.
            Assert.Equal("Shop.UserInfo: mail name;id", File.ReadAllText(Path.Combine(root, "out", "Set", "Shop", "UserInfo", "UserInfoDao.cs")).TrimStart('\uFEFF'));
            // Dept has only its primary column, so $pColumns is empty and nothing falls between
            // the colon and the semicolon.
            Assert.Equal("Shop.Dept:;code", File.ReadAllText(Path.Combine(root, "out", "Set", "Shop", "Dept", "DeptDao.cs")).TrimStart('\uFEFF'));
            // One template times two tables gives exactly two files.
            Assert.Equal(2, Directory.GetFiles(Path.Combine(root, "out"), "*", SearchOption.AllDirectories).Length);
            Directory.Delete(root, true);
        }

        [Fact]
        public void ParseFileWithForeachAndIf()
        {
            var folder = Path.Combine(Path.GetTempPath(), "pritenor-bte-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Directive lines leave no blank lines in the output. Item "a" has a Child and prints
            // "a has b". Item "c" falls to #elseif, so $flag picks between "flagged" and "alone".
            File.WriteAllText(Path.Combine(folder, "list.vm"), "#foreach($item in $items)\n#if($item.Child)\n$item.Name has $item.Child.Name\n#elseif($flag)\n$item.Name flagged\n#else\n$item.Name alone\n#end\n#end\ndone");
            var items = new[] { new Item { Name = "a", Child = new Item { Name = "b" } }, new Item { Name = "c" } };
            var engine = new NVelocityTemplateEngine();
            Assert.Equal("a has b\nc alone\ndone", engine.Parse(folder, "list.vm", new Dictionary<string, object> { { "items", items }, { "flag", false } }));
            Assert.Equal("a has b\nc flagged\ndone", engine.Parse(folder, "list.vm", new Dictionary<string, object> { { "items", items }, { "flag", true } }));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ParseContentWithPropertyChains()
        {
            var parameters = new Dictionary<string, object> { { "item", new Item { Name = "a", Child = new Item { Name = "b" } } } };
            // $item.Child.Child.Name stops at a null Child and is printed verbatim. The quiet
            // reference $!missing prints nothing. ${...} lets the X follow with no gap, and
            // #region is not a directive, so it stays as text.
            Assert.Equal("a/b/bX/$item.Child.Child.Name/ #region", new NVelocityTemplateEngine().Parse("$item.Name/$item.Child.Name/${item.Child.Name}X/$item.Child.Child.Name/$!missing #region", parameters));
        }
    }
}
