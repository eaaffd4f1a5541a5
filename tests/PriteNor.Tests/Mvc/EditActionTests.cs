/*
 * Checks how UserController's Delete action is guarded, using MVC's own ControllerActionInvoker
 * and ReflectedControllerDescriptor over a hand-built request with no hosting.
 */
using System.Collections.Specialized;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using PriteNor.Erp.Mvc.Controllers;
using Xunit;

namespace PriteNor.Tests.Mvc
{
    /// <summary>
    /// A request to an action that changes data, as MVC's action invoker finds the action and its filters.
    /// </summary>
    public class EditActionTests
    {
        /// <summary>
        /// The request supplies the chosen verb and empty headers, form and query string.
        /// </summary>
        private class Request : HttpRequestBase
        {
            public string Method;
            public override string HttpMethod { get { return this.Method; } }
            public override NameValueCollection Headers { get; } = new NameValueCollection();
            public override NameValueCollection Form { get; } = new NameValueCollection();
            public override NameValueCollection QueryString { get; } = new NameValueCollection();
        }

        private class Context : HttpContextBase
        {
            public Request Sent;
            public override HttpRequestBase Request { get { return this.Sent; } }
        }

        private static ControllerContext Send(string method)
        {
            return new ControllerContext(new Context { Sent = new Request { Method = method } }, new RouteData(), new UserController());
        }

        [Fact]
        public void DeleteTakesOnlyAPostWithTheAntiForgeryToken()
        {
            // InvokeAction returns false when no Delete action accepts a GET.
            Assert.False(new ControllerActionInvoker().InvokeAction(Send("GET"), "Delete"));
            var post = Send("POST");
            var action = new ReflectedControllerDescriptor(typeof(UserController)).FindAction(post, "Delete");
            // The anti-forgery filter is checked as attached to the POST action, not run, since
            // the request carries no token.
            Assert.Contains(FilterProviders.Providers.GetFilters(post, action), f => f.Instance is ValidateAntiForgeryTokenAttribute);
        }
    }
}
