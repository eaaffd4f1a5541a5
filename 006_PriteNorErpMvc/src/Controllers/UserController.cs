/*
 * Serves the user page, a paged JSON user list with a total, and POST endpoints that save or
 * remove a user through IUserService and reply with the text true.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using PriteNor.Erp.Contract;
using PriteNor.Erp.Entity;
using PriteNor.Erp.Mvc.Models;

namespace PriteNor.Erp.Mvc.Controllers
{
    public class UserController : Controller
    {
        #region Services
        public IUserService UserService { get; set; }
        #endregion

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {

            UserService.RemoveUser(id);

            return Content("true");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Edit(User user)
        {
            UserService.SaveUser(user);

            return Content("true");
        }

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult List(PagingParameters parameters)
        {
            var result = new PagingResult<User>();
            result.rows = UserService.GetUsers(parameters);
            // Relies on GetUsers having stored the row count as an int under RowCount in the
            // parameters; otherwise the cast throws.
            result.total = (int)parameters["RowCount"];

            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
