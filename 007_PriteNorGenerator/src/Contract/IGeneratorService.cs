/*
 * Contract for rendering code templates found under a template root into files written beneath an
 * output root.
 */
using PriteNor.Generator.Entity;
using System.Collections.Generic;

namespace PriteNor.Generator.Contract
{
    public interface IGeneratorService
    {
        string OutputPath
        {
            get;
            set;
        }

        string TemplatePath
        {
            get;
            set;
        }

        void GenerateCode(IDictionary<string, object> parameters);

        IList<string> GetTemplates();
    }
}
