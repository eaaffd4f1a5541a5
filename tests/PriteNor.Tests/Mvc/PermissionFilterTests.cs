/*
 * Runs the authorization filters that MvcApplication registers through FluentFilters against real
 * controller actions. Users are named from the seed data, and each test checks the Result each
 * filter leaves on the AuthorizationContext. A null Result means the request got through;
 * otherwise the result shows how it was refused.
 */
using System;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using FluentFilters;
using PriteNor.Erp.Mvc;
using PriteNor.Erp.Mvc.Controllers;
using Xunit;

namespace PriteNor.Tests.Mvc
{
    /// <summary>
    /// The permission filter as MvcApplication registers it, on the seed data.
    /// </summary>
    public class PermissionFilterTests
    {
        private class Context : HttpContextBase
        {
            public override IPrincipal User { get; set; }
        }

        /// <summary>
        /// The static constructor registers the filters once, into the shared
        /// FluentFiltersBuider.Filters, before any test here runs.
        /// </summary>
        static PermissionFilterTests()
        {
            MvcApplication.RegisterFluentFilters(FluentFiltersBuider.Filters);
        }

        /// <summary>
        /// The action is found by reflection as a public method with that name. An empty userName
        /// gives an identity that is not authenticated.
        /// </summary>
        private static AuthorizationContext Authorize(Type controller, string action, string userName)
        {
            var descriptor = new ReflectedActionDescriptor(controller.GetMethod(action), action, new ReflectedControllerDescriptor(controller));
            var http = new Context { User = new GenericPrincipal(new GenericIdentity(userName), new string[0]) };
            var context = new AuthorizationContext(new ControllerContext(http, new RouteData(), (ControllerBase)Activator.CreateInstance(controller)), descriptor);
            var filters = FluentFiltersBuider.Filters.GetFilters(context, descriptor).Select(f => f.Instance).ToList();
            // Every action must also get HandleErrorAttribute, so each call asserts it.
            Assert.Contains(filters, f => f is HandleErrorAttribute);
            foreach (var filter in filters.OfType<IAuthorizationFilter>())
            {
                // Every authorization filter runs in turn. The loop does not stop when a filter
                // sets Result.
                filter.OnAuthorization(context);
            }
            return context;
        }

        [Fact]
        public void AnonymousIsUnauthorized()
        {
            // An anonymous user gets 401.
            Assert.IsType<HttpUnauthorizedResult>(Authorize(typeof(UserController), "List", "").Result);
        }

        [Fact]
        public void UserWithoutTheResourceIsRefused()
        {
            var result = Assert.IsType<HttpStatusCodeResult>(Authorize(typeof(UserController), "List", "nobody").Result);
            // A signed-in user without the resource gets 403, not 401.
            Assert.Equal(403, result.StatusCode);
        }

        [Fact]
        public void UserWithTheResourceIsAllowed()
        {
            Assert.Null(Authorize(typeof(UserController), "List", "admin").Result);
            Assert.Null(Authorize(typeof(RoleController), "ListUser", "admin").Result);
        }

        [Fact]
        public void HomeIsNotGuarded()
        {
            // HomeController.Index passes even for an anonymous user.
            Assert.Null(Authorize(typeof(HomeController), "Index", "").Result);
        }
    }
}
