/*
 * Manages menus per app: Index fills a dropdown of apps, List returns the menus of the app chosen
 * by id as JSON, and Edit and Delete forward to IMenuService and reply with the text true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Mvc;
using PriteNor.Erp.Contract;
using PriteNor.Erp.Entity;
using PriteNor.Erp.Mvc.Models;

namespace PriteNor.Erp.Mvc.Controllers
{
    public class MenuController : Controller
    {
        #region Services

        public IAppService AppService { get; set; }
        public IMenuService MenuService { get; set; }
        #endregion

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {

            MenuService.RemoveMenu(id);

            return Content("true");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Edit(Menu menu)
        {
            MenuService.SaveMenu(menu);

            return Content("true");
        }

        public ActionResult Index()
        {
            PagingParameters parameters = new PagingParameters();
            parameters.sort = "Sequence";
            // The SelectList uses each app's Id as the option value and Name as the text; with
            // default paging, only page 1 of 20 apps sorted by Sequence is requested.
            ViewBag.App = new SelectList(AppService.GetApps(parameters), "Id", "Name");
            return View();
        }

        public ActionResult List(int id)
        {
            IDictionary parameters = new Hashtable();
            parameters["AppId"] = id;
            return Json(MenuService.GetMenus(parameters), JsonRequestBehavior.AllowGet);
        }
    }
}
