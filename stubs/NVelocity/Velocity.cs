// Stand-in for NVelocity, with only the members that PriteNor.Bte calls. It renders a plain VTL
// subset: $name, ${name}, $!name, property chains ($table.Alias), #foreach($x in $list)...#end over
// any IEnumerable, and #if/#elseif/#else/#end on truthiness (not null and not false, with an
// optional !). A line that holds only a directive leaves no line in the output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using NVelocity.Context;
using NVelocity.Runtime;

namespace Commons.Collections
{
    /// <summary>
    /// Engine settings by name.
    /// </summary>
    public class ExtendedProperties
    {
        internal readonly IDictionary<string, object> Properties = new Dictionary<string, object>();

        public void AddProperty(string key, object value)
        {
            this.Properties[key] = value;
        }
    }
}

namespace NVelocity.Context
{
    /// <summary>
    /// The names a template can refer to.
    /// </summary>
    public interface IContext
    {
        object Put(string key, object value);

        object Get(string key);
    }
}

namespace NVelocity
{
    /// <summary>
    /// <see cref="IContext"/> over a dictionary.
    /// </summary>
    public class VelocityContext : IContext
    {
        private readonly IDictionary<string, object> values = new Dictionary<string, object>();

        public object Put(string key, object value)
        {
            var old = this.Get(key);
            this.values[key] = value;
            return old;
        }

        public object Get(string key)
        {
            object value;
            return this.values.TryGetValue(key, out value) ? value : null;
        }
    }

    /// <summary>
    /// A parsed template.
    /// </summary>
    public class Template
    {
        private readonly IList<Node> nodes;

        internal Template(string content)
        {
            this.nodes = Parser.Parse(content);
        }

        public void Merge(IContext context, TextWriter writer)
        {
            Node.RenderAll(this.nodes, context, writer);
        }
    }
}

namespace NVelocity.App
{
    /// <summary>
    /// Evaluates template text, or loads templates from the folder in file.resource.loader.path.
    /// </summary>
    public class VelocityEngine
    {
        private string path = "";

        public void Init()
        {
        }

        public void Init(Commons.Collections.ExtendedProperties properties)
        {
            object value;
            if (properties.Properties.TryGetValue("file.resource.loader.path", out value))
            {
                this.path = Convert.ToString(value);
            }
        }

        public bool Evaluate(IContext context, TextWriter writer, string logTag, string inString)
        {
            new Template(inString).Merge(context, writer);
            return true;
        }

        /// <summary>
        /// Returns null when the folder holds no template of that name.
        /// </summary>
        public Template GetTemplate(string name)
        {
            var file = Path.Combine(this.path, name);
            return File.Exists(file) ? new Template(File.ReadAllText(file)) : null;
        }
    }
}

namespace NVelocity.Runtime
{
    /// <summary>
    /// A piece of a parsed template: text, a reference, or a #foreach or #if block.
    /// </summary>
    internal class Node
    {
        public string Text;
        public string Path;
        public bool Silent;
        public string Variable;
        public bool Negate;
        public List<Node> Body = new List<Node>();
        public Node Else;

        public static void RenderAll(IEnumerable<Node> nodes, IContext context, TextWriter writer)
        {
            foreach (var node in nodes)
            {
                node.Render(context, writer);
            }
        }

        private void Render(IContext context, TextWriter writer)
        {
            if (this.Path == null)
            {
                writer.Write(this.Text);
                RenderAll(this.Body, context, writer);
                return;
            }
            var value = Resolve(context, this.Path);
            if (this.Variable != null)
            {
                var count = 0;
                foreach (var item in value as IEnumerable ?? new object[0])
                {
                    context.Put(this.Variable, item);
                    context.Put("velocityCount", ++count);
                    RenderAll(this.Body, context, writer);
                }
            }
            else if (this.Text == null)
            {
                writer.Write(value ?? (this.Silent ? "" : "$" + this.Path));
            }
            else if ((value != null && !false.Equals(value)) != this.Negate)
            {
                RenderAll(this.Body, context, writer);
            }
            else if (this.Else != null)
            {
                this.Else.Render(context, writer);
            }
        }

        private static object Resolve(IContext context, string path)
        {
            var names = path.Split('.');
            var value = context.Get(names[0]);
            foreach (var name in names.Skip(1))
            {
                var dictionary = value as IDictionary;
                if (dictionary != null)
                {
                    value = dictionary.Contains(name) ? dictionary[name] : null;
                }
                else if (value != null)
                {
                    var property = value.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    value = property == null ? null : property.GetValue(value, null);
                }
            }
            return value;
        }
    }

    /// <summary>
    /// Parses template text into nodes.
    /// </summary>
    internal static class Parser
    {
        private const string Reference = @"\$(?<silent>!)?(?<brace>\{)?(?<path>[A-Za-z_]\w*(?:\.[A-Za-z_]\w*)*)(?(brace)\})";
        private static readonly Regex Token = new Regex(
            @"#\{?(?<name>foreach|elseif|if)\}?\s*\((?<args>[^)]*)\)|#(?:\{(?<name>else|end)\}|(?<name>else|end)(?!\w))|" + Reference);
        private static readonly Regex Foreach = new Regex(@"^\s*\$\{?(?<variable>\w+)\}?\s+in\s+" + Reference + @"\s*$");
        private static readonly Regex Condition = new Regex(@"^\s*(?<negate>!)?\s*" + Reference + @"\s*$");

        public static IList<Node> Parse(string content)
        {
            var position = 0;
            string end;
            var nodes = Block(content, ref position, out end);
            if (end != null)
            {
                throw new FormatException("#" + end + " without its #if or #foreach.");
            }
            return nodes;
        }

        /// <summary>
        /// Reads nodes up to the #else, #elseif or #end that closes the block, or the end of the
        /// text.
        /// </summary>
        private static List<Node> Block(string content, ref int position, out string end)
        {
            var nodes = new List<Node>();
            while (true)
            {
                var match = Token.Match(content, position);
                var name = match.Groups["name"].Value;
                var stop = match.Success ? match.Index : content.Length;
                var next = match.Index + match.Length;
                if (match.Success && name != "")
                {
                    var lineStart = content.LastIndexOf('\n', Math.Max(0, match.Index - 1)) + 1;
                    var lineEnd = content.IndexOf('\n', next);
                    lineEnd = lineEnd < 0 ? content.Length : lineEnd + 1;
                    if (lineStart >= position && content.Substring(lineStart, match.Index - lineStart).Trim() == "" && content.Substring(next, lineEnd - next).Trim() == "")
                    {
                        stop = lineStart;
                        next = lineEnd;
                    }
                }
                nodes.Add(new Node { Text = content.Substring(position, stop - position) });
                position = next;
                if (!match.Success)
                {
                    end = null;
                    return nodes;
                }
                if (name == "else" || name == "elseif" || name == "end")
                {
                    end = name == "elseif" ? "elseif:" + match.Groups["args"].Value : name;
                    return nodes;
                }
                if (name == "")
                {
                    nodes.Add(new Node { Path = match.Groups["path"].Value, Silent = match.Groups["silent"].Success });
                }
                else if (name == "foreach")
                {
                    var loop = Match(Foreach, match.Groups["args"].Value);
                    var node = new Node { Path = loop.Groups["path"].Value, Variable = loop.Groups["variable"].Value };
                    node.Body = Block(content, ref position, out end);
                    Close(end, "#foreach");
                    nodes.Add(node);
                }
                else
                {
                    nodes.Add(Conditional(content, ref position, match.Groups["args"].Value));
                }
            }
        }

        /// <summary>
        /// Reads an #if or #elseif block with its #elseif and #else branches, through its #end.
        /// </summary>
        private static Node Conditional(string content, ref int position, string args)
        {
            string end;
            var condition = Match(Condition, args);
            var node = new Node { Text = "", Path = condition.Groups["path"].Value, Negate = condition.Groups["negate"].Success };
            node.Body = Block(content, ref position, out end);
            if (end != null && end.StartsWith("elseif:"))
            {
                node.Else = Conditional(content, ref position, end.Substring("elseif:".Length));
                return node;
            }
            if (end == "else")
            {
                node.Else = new Node { Text = "", Body = Block(content, ref position, out end) };
            }
            Close(end, "#if");
            return node;
        }

        private static Match Match(Regex regex, string args)
        {
            var match = regex.Match(args);
            if (!match.Success)
            {
                throw new FormatException("Cannot read the directive arguments (" + args + ").");
            }
            return match;
        }

        private static void Close(string end, string directive)
        {
            if (end != "end")
            {
                throw new FormatException(directive + " without its #end.");
            }
        }
    }
}
