/*
 * Writes source files by passing every .vm template in a chosen template folder through an
 * ITemplateEngine, once for each selected table. For each table, GenerateCode copies the caller's
 * parameters, adds the table and column subsets derived from it, and then rebuilds the template
 * folder tree under OutputPath. While doing so it replaces "Solution" and "Table" in each path.
 * TemplatePath must be set before either method is called, and OutputPath and TemplateEngine
 * before GenerateCode.
 */
using PriteNor.Bte;
using PriteNor.Generator.Contract;
using PriteNor.Generator.Entity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace PriteNor.Generator.Impl
{
    public class GeneratorService : IGeneratorService
    {
        public string OutputPath
        {
            get;
            set;
        }

        public ITemplateEngine TemplateEngine
        {
            get;
            set;
        }

        public string TemplatePath
        {
            get;
            set;
        }

        public void GenerateCode(IDictionary<string, object> parameters)
        {
            // parameters must hold "tables" as an IList<Table> and also "template", a subfolder
            // name of TemplatePath, and "solution"; a missing key makes the indexer throw.
            IList<Table> tables = (IList<Table>)parameters["tables"];
            foreach (var table in tables)
            {
                // Each table gets a fresh copy so the keys added below don't pile up; Add throws
                // if the caller already passed any of those keys.
                IDictionary<string, object> parameter = new Dictionary<string, object>(parameters);
                parameter.Add("table", table);
                // These subsets are lazy LINQ queries, so they run only when a template enumerates
                // them.
                parameter.Add("dColumns", table.Columns.Where(column => !column.Primary));
                parameter.Add("eColumns", table.Columns.OrderBy(column => column.Name));
                parameter.Add("pColumns", table.Columns.Where(column => !column.Primary && !column.Foreign).OrderBy(column => column.Sequence));
                parameter.Add("pKey", table.Columns.FirstOrDefault(column => column.Primary));
                parameter.Add("fKey", table.Columns.FirstOrDefault(column => column.Foreign));
                parameter.Add("keys", table.Columns.Where(column => column.Primary || column.Foreign));
                string[] files = Directory.GetFiles(Path.Combine(this.TemplatePath, parameter["template"].ToString()), "*.vm", SearchOption.AllDirectories);
                foreach (var file in files)
                {
                    string directory = Path.GetDirectoryName(file);
                    // Strips the TemplatePath prefix to get a relative folder and then swaps
                    // names, e.g. <TemplatePath>/Web/Solution.Table with solution MyApp and alias
                    // Order becomes Web/MyApp.Order; every occurrence is replaced, even inside
                    // longer words.
                    string subDirectory = directory.Replace(string.Format("{0}{1}", this.TemplatePath, Path.DirectorySeparatorChar), "").Replace("Solution", parameter["solution"].ToString()).Replace("Table", table.Alias);
                    string fileName = Path.GetFileName(file);
                    string path = Path.Combine(this.OutputPath, subDirectory);
                    Directory.CreateDirectory(path);
                    // Replace works on the whole path, so each ".vm" is removed and "Table" in the
                    // file name becomes the alias, e.g. TableDao.cs.vm becomes OrderDao.cs.
                    string filePath = Path.Combine(path, fileName.Replace("Table", table.Alias)).Replace(".vm", "");
                    // Encoding.UTF8 writes a byte-order mark, and any file already at that path is
                    // overwritten.
                    File.WriteAllText(filePath, this.TemplateEngine.Parse(directory, fileName, parameter), Encoding.UTF8);
                }
            }
        }

        public IList<string> GetTemplates()
        {
            IList<string> directories = new List<string>();
            // Only immediate subfolders count, and each folder name is a template set that can be
            // passed as parameters["template"].
            string[] paths = Directory.GetDirectories(this.TemplatePath, "*", SearchOption.TopDirectoryOnly);
            foreach (var path in paths)
            {
                directories.Add(Path.GetFileName(path));
            }
            return directories;
        }
    }
}
