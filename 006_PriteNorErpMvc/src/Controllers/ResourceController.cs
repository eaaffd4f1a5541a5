/*
 * Manages resources filtered by app: Index offers an app dropdown, List returns one page of
 * resources with a total as JSON, and Edit and Delete forward posted data to IResourceService and
 * reply with the text true.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using PriteNor.Erp.Contract;
using PriteNor.Erp.Entity;
using PriteNor.Erp.Mvc.Models;

namespace PriteNor.Erp.Mvc.Controllers
{
    public class ResourceController : Controller
    {
        #region Services

        public IAppService AppService { get; set; }
        public IResourceService ResourceService { get; set; }
        #endregion

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {

            ResourceService.RemoveResource(id);

            return Content("true");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Edit(Resource resource)
        {
            ResourceService.SaveResource(resource);

            return Content("true");
        }

        public ActionResult Index()
        {
            PagingParameters parameters = new PagingParameters();
            parameters.sort = "Sequence";
            ViewBag.App = new SelectList(AppService.GetApps(parameters), "Id", "Name");
            return View();
        }

        /// <summary>
        /// ResourcePagingParameters adds an AppId to the usual paging keys, so the posted app
        /// selection reaches GetResources inside the same hashtable.
        /// </summary>
        public ActionResult List(ResourcePagingParameters parameters)
        {
            var result = new PagingResult<Resource>();
            result.rows = ResourceService.GetResources(parameters);
            // RowCount must have been set by GetResources as a boxed int; otherwise this cast
            // throws.
            result.total = (int)parameters["RowCount"];

            return Json(result, JsonRequestBehavior.AllowGet);
        }

    }
}
