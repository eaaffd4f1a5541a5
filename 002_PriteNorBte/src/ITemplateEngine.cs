/*
 * Declares two ways to render a template with named parameters: from inline text or from a named
 * file.
 */
using System.Collections.Generic;
namespace PriteNor.Bte
{
    public interface ITemplateEngine
    {
        string Parse(string content, IDictionary<string, object> parameters);
        string Parse(string path, string name, IDictionary<string, object> parameters);
    }
}
