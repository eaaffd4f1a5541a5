/*
 * Renders Velocity templates into strings, either from inline template text or from a named file
 * under a directory. Each call builds its own engine and context, copies every parameter into that
 * context, and collects the output in an in-memory writer, so calls share no state.
 */
using System.Collections.Generic;
using System.IO;
using nVelocity = NVelocity;
using nApp = NVelocity.App;
using nCont = NVelocity.Context;
using nRun = NVelocity.Runtime;
using Comm = Commons.Collections;
namespace PriteNor.Bte
{
    public class NVelocityTemplateEngine : ITemplateEngine
    {
        public string Parse(string content, IDictionary<string, object> parameters)
        {
            TextWriter writer = new StringWriter();
            nApp.VelocityEngine velocityEngine = new nApp.VelocityEngine();
            velocityEngine.Init();
            nCont.IContext context = new nVelocity.VelocityContext();
            // A null parameters dictionary throws here, before any rendering happens.
            foreach (var kv in parameters)
            {
                context.Put(kv.Key, kv.Value);
            }
            velocityEngine.Evaluate(context, writer, null, content);
            return writer.ToString();
        }

        public string Parse(string path, string name, IDictionary<string, object> parameters)
        {
            TextWriter writer = new StringWriter();
            Comm.ExtendedProperties ep = new Commons.Collections.ExtendedProperties();
            // These two properties point the file resource loader at path, so that GetTemplate
            // resolves name against that directory.
            ep.AddProperty("resource.loader", "file");
            ep.AddProperty("file.resource.loader.path", path);
            nApp.VelocityEngine velocityEngine = new nApp.VelocityEngine();
            velocityEngine.Init(ep);
            nCont.IContext context = new nVelocity.VelocityContext();
            foreach (var kv in parameters)
            {
                context.Put(kv.Key, kv.Value);
            }
            nVelocity.Template t = velocityEngine.GetTemplate(name);
            // If no template object comes back, nothing is merged and an empty string is returned.
            if (t != null)
            {
                t.Merge(context, writer);
            }
            return writer.ToString();
        }
    }
}
