/*
 * Administers roles and their assignments. Index loads every app and user for the page, List pages
 * the roles, and ListResource and ListUser return a role's resources and users. EditResource and
 * EditUser post a list of resource ids or user names for one role. Every POST forwards to
 * IRoleService and replies with the text true whenever the service call does not throw.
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
    public class RoleController : Controller
    {
        #region Services

        public IAppService AppService { get; set; }
        public IRoleService RoleService { get; set; }
        public IUserService UserService { get; set; }
        #endregion

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {

            RoleService.RemoveRole(id);

            return Content("true");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Edit(Role role)
        {
            RoleService.SaveRole(role);

            return Content("true");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult EditResource(int id, IList<int> resourceIds)
        {
            RoleService.SaveRoleResources(id, resourceIds);

            return Content("true");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult EditUser(int id, IList<string> userNames)
        {
            RoleService.SaveRoleUsers(id, userNames);

            return Content("true");
        }


        public ActionResult Index()
        {
            PagingParameters parameters = new PagingParameters();

            // A page size of int.MaxValue, that is 2147483647, makes the first page hold every
            // row, so nothing is cut off at the default 20.
            parameters.rows = int.MaxValue.ToString();
            parameters.sort="Sequence";

            ViewBag.Apps = AppService.GetApps(parameters);
            // The same hashtable is reused, so anything GetApps wrote into it is still present
            // when GetUsers reads it.
            ViewBag.Users = UserService.GetUsers(parameters);

            return View();
        }

        public ActionResult List(PagingParameters parameters)
        {
            var result = new PagingResult<Role>();
            result.rows = RoleService.GetRoles(parameters);
            result.total = (int)parameters["RowCount"];

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public ActionResult ListResource(int id)
        {
            return Json(RoleService.GetRoleResources(id), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// 可分配的用户
        /// </summary>
        public ActionResult ListUser(int id)
        {
            return Json(RoleService.GetRoleUsers(id), JsonRequestBehavior.AllowGet);
        }

    }
}
