/*
 * Handles login and the signed-in home page. Index loads apps sorted by Sequence and the current
 * user's record, List returns one app's menus for the current user name, and the POST Login checks
 * credentials with IUserService, sets the forms-authentication cookie and redirects.
 * MvcApplication keeps this controller out of its Erp authorization filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using PriteNor.Erp.Contract;
using PriteNor.Erp.Entity;
using PriteNor.Erp.Mvc.Models;

namespace PriteNor.Erp.Mvc.Controllers
{
    public class HomeController : Controller
    {
        #region Services
        public IAppService AppService { get; set; }
        public IMenuService MenuService { get; set; }
        public IUserService UserService { get; set; }
        #endregion

        public ActionResult Index()
        {
            string userName = User.Identity.Name;

            PagingParameters parameters = new PagingParameters();
            parameters.sort = "Sequence";
            ViewBag.Apps = AppService.GetApps(parameters);
            ViewBag.User = UserService.GetUser(userName);

            return View();
        }

        public ActionResult List(int id)
        {
            IDictionary parameters = new Hashtable() { { "AppId", id },{"UserName",User.Identity.Name} };
            return Json(MenuService.GetMenus(parameters),JsonRequestBehavior.AllowGet);
        }


        public ActionResult Login()
        {
            return View();
        }
        [HttpPost]
        public ActionResult Login(string name, string password, bool? rememberMe, string returnUrl)
        {
            // Stays the login view unless the login succeeds, so a failed attempt re-renders the
            // form with the model error.
            ActionResult result = View();

            if (UserService.Login(name, password))
            {
                FormsAuthentication.SetAuthCookie(name, rememberMe.HasValue && rememberMe.Value);

                // Empty or non-local return URLs fall back to the forms default URL, so only local
                // paths are followed.
                if (string.IsNullOrWhiteSpace(returnUrl) || !Url.IsLocalUrl(returnUrl))
                {
                    returnUrl=FormsAuthentication.DefaultUrl;
                }
                result = Redirect(returnUrl);
                
            }
            else {
                ModelState.AddModelError("", "账号或密码错误");
            
            }

            return result;
        }

    }
}
