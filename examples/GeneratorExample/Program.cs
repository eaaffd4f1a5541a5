using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using PriteNor.Bte;
using PriteNor.Generator.Dao;
using PriteNor.Generator.Impl;

namespace PriteNor.Examples
{
    /// <summary>
    /// Reads a catalog's tables and columns and generates code for every table:
    /// GeneratorExample CONNECTION-STRING CATALOG TEMPLATE-FOLDER TEMPLATE-SET SOLUTION OUTPUT-FOLDER
    /// </summary>
    public class Program
    {
        private static IDictionary<string, string> Settings(string prefix)
        {
            return ConfigurationManager.AppSettings.AllKeys.Where(key => key.StartsWith(prefix))
                .ToDictionary(key => key.Substring(prefix.Length), key => ConfigurationManager.AppSettings[key]);
        }

        public static int Main(string[] args)
        {
            if (args.Length != 6)
            {
                Console.WriteLine("usage: GeneratorExample CONNECTION-STRING CATALOG TEMPLATE-FOLDER TEMPLATE-SET SOLUTION OUTPUT-FOLDER");
                return 1;
            }
            var schemaService = new SchemaService { SchemaDao = new SchemaDao(), TypeDicts = Settings("Type."), DescriptionDicts = Settings("Description.") };
            var generatorService = new GeneratorService { TemplateEngine = new NVelocityTemplateEngine(), TemplatePath = args[2], OutputPath = args[5] };
            var tables = schemaService.GetTables(args[0], args[1]);
            foreach (var table in tables)
            {
                table.Columns = schemaService.GetColumns(args[0], args[1], table.Name);
                Console.WriteLine("{0} ({1}): {2}", table.Name, table.Alias, table.Description);
                foreach (var column in table.Columns)
                {
                    Console.WriteLine("  {0} {1}{2}{3}{4}{5} {6}", column.Name, column.Type, column.Length.HasValue ? "(" + column.Length + ")" : "",
                        column.Nullable ? " null" : " not null", column.Primary ? " primary" : "", column.Foreign ? " foreign" : "", column.Description);
                }
            }
            Console.WriteLine("Templates: {0}", string.Join(", ", generatorService.GetTemplates()));
            generatorService.GenerateCode(new Dictionary<string, object> { { "tables", tables }, { "template", args[3] }, { "solution", args[4] } });
            Console.WriteLine("Generated into {0}", args[5]);
            return 0;
        }
    }
}
