/*
 * Configures the application at start-up on top of Spring.NET's SpringMvcApplication:
 * Application_Start registers areas, installs the fluent filter collection as a filter provider,
 * fills it, then maps routes.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Spring.Web.Mvc;
using PriteNor.Permission;

namespace PriteNor.Erp.Mvc
{
    public class MvcApplication : SpringMvcApplication
    {
        /// <summary>
        /// These criteria leave HomeController out, so the Erp authorization filter applies to
        /// every other controller.
        /// </summary>
        static Action<FluentFilters.IFilterCriteriaBuilder> defAction = a => a.Exclude(new FluentFilters.Criteria.ControllerFilterCriteria("Home"));
        public static void RegisterFluentFilters(FluentFilters.FluentFilterCollection filters)
        {            

            filters.Add(new Permission.Client.AuthorizationAttribute() { Prefix="Erp"}  , defAction);
            
            filters.Add<HandleErrorAttribute>();
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // Paths like Role/ListUser/5 bind 5 to the id parameter; an empty path goes to
            // Home/Index.
            routes.MapRoute(
                "Default", // Route name
                "{controller}/{action}/{id}", // URL with parameters
                new { controller = "Home", action = "Index", id = UrlParameter.Optional } // Parameter defaults
            );

        }

        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();

            FilterProviders.Providers.Add(FluentFilters.FluentFiltersBuider.Filters);
            RegisterFluentFilters(FluentFilters.FluentFiltersBuider.Filters);

            RegisterRoutes(RouteTable.Routes);

        }

    }
}
