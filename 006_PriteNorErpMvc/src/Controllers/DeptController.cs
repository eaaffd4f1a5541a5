/*
 * Serves the department page, its unpaged JSON list, and POST endpoints that save or remove a
 * department through IDeptService and reply with the text true.
 */
using System.Collections;
using System.Web.Mvc;
using PriteNor.Erp.Contract;
using PriteNor.Erp.Entity;
using PriteNor.Erp.Mvc.Models;

namespace PriteNor.Erp.Mvc.Controllers
{
    public class DeptController : Controller
    {
        #region Services
        public IDeptService DeptService { get; set; }
        #endregion

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {

            DeptService.RemoveDept(id);

            return Content("true");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Edit(Dept dept)
        {
            DeptService.SaveDept(dept);

            return Content("true");
        }

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult List()
        {
            // An empty Hashtable is passed, so GetDepts receives no filter, paging or sort keys.
            IDictionary parameters = new Hashtable();

            return Json(DeptService.GetDepts(parameters),JsonRequestBehavior.AllowGet);
        }

    }
}
