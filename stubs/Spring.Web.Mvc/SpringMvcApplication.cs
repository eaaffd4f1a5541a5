// Stand-in for Spring.NET's MVC integration, with only what PriteNor.Erp.Mvc uses: an application
// whose controllers are created from the <object> definitions of Web.config's spring/objects
// section (id, type, singleton, <property name ref|value>), services and DAOs as singletons.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Routing;
using System.Xml;

namespace Spring.Context.Support
{
    /// <summary>
    /// Hands on the spring/objects section as its XML.
    /// </summary>
    public class DefaultSectionHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            return section;
        }
    }
}

namespace Spring.Web.Mvc
{
    /// <summary>
    /// An MVC application whose controllers come from the spring/objects definitions.
    /// </summary>
    public class SpringMvcApplication : HttpApplication
    {
        private static readonly object syncLock = new object();
        private static bool configured;

        public override void Init()
        {
            base.Init();
            lock (syncLock)
            {
                if (!configured)
                {
                    ControllerBuilder.Current.SetControllerFactory(new SpringControllerFactory((XmlNode)WebConfigurationManager.GetSection("spring/objects")));
                    configured = true;
                }
            }
        }
    }

    /// <summary>
    /// Creates each controller from its object definition and sets its properties.
    /// </summary>
    public class SpringControllerFactory : DefaultControllerFactory
    {
        private readonly IList<XmlElement> definitions;
        private readonly IDictionary<Type, XmlElement> definitionsByType = new Dictionary<Type, XmlElement>();
        private readonly IDictionary<string, object> singletons = new Dictionary<string, object>();

        public SpringControllerFactory(XmlNode objects)
        {
            this.definitions = objects.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "object").ToList();
            foreach (var definition in this.definitions)
            {
                // Types are resolved once here, not on every request; the first definition of a type wins.
                var type = Type.GetType(definition.GetAttribute("type"));
                if (type != null && !this.definitionsByType.ContainsKey(type))
                {
                    this.definitionsByType[type] = definition;
                }
            }
        }

        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
        {
            XmlElement definition;
            return controllerType != null && this.definitionsByType.TryGetValue(controllerType, out definition)
                ? (IController)this.Create(definition)
                : base.GetControllerInstance(requestContext, controllerType);
        }

        private object Create(XmlElement definition)
        {
            var instance = Activator.CreateInstance(Type.GetType(definition.GetAttribute("type"), true));
            foreach (var property in definition.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "property"))
            {
                var info = instance.GetType().GetProperty(property.GetAttribute("name"));
                var value = property.HasAttribute("ref") ? this.GetObject(property.GetAttribute("ref")) : Convert.ChangeType(property.GetAttribute("value"), info.PropertyType);
                info.SetValue(instance, value, null);
            }
            return instance;
        }

        private object GetObject(string id)
        {
            var definition = this.definitions.First(e => e.GetAttribute("id") == id);
            if (definition.GetAttribute("singleton") == "false")
            {
                return this.Create(definition);
            }
            lock (this.singletons)
            {
                object instance;
                if (!this.singletons.TryGetValue(id, out instance))
                {
                    instance = this.Create(definition);
                    this.singletons[id] = instance;
                }
                return instance;
            }
        }
    }
}
