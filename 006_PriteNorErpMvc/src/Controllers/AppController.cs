/*
 * Serves the App list page and its grid: List returns a page of apps with a total as JSON, while
 * Edit and Delete pass posted data to IAppService and reply with the text true.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using PriteNor.Erp.Contract;
using PriteNor.Erp.Entity;
using PriteNor.Erp.Mvc.Models;

namespace PriteNor.Erp.Mvc.Controllers
{
    public class AppController : Controller
    {
        #region Services

        public IAppService AppService { get; set; }
        #endregion

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {

            AppService.RemoveApp(id);

            return Content("true");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Edit(App app)
        {
            AppService.SaveApp(app);

            return Content("true");
        }

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult List(PagingParameters parameters)
        {
            var result = new PagingResult<App>();
            result.rows = AppService.GetApps(parameters);
            // Total is read from a RowCount entry that the service call must have put into the
            // same parameters hashtable; a missing key makes the int cast throw.
            result.total = (int)parameters["RowCount"];

            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
