/*
 * Implements IAppService by delegating to AppDao, which must be assigned before any call.
 */
using System.Collections.Generic;
using PriteNor.Erp.Contract;
using PriteNor.Erp.Entity;
using PriteNor.Erp.Dao;
using System.Collections;

namespace PriteNor.Erp.Impl
{
    public class AppService : IAppService
    {
        #region Properties

        public AppDao AppDao { get; set; }

        #endregion
        #region Methods

        public IList<App> GetApps(IDictionary parameters)
        {
            // Stores the total count in the caller's dictionary as RowCount before listing, so the
            // caller and the list statement both see it.
            parameters["RowCount"] = AppDao.GetAppCount(parameters);
            return AppDao.GetApps(parameters);
        }

        public void RemoveApp(int id)
        {
            AppDao.RemoveApp(id);
        }

        public void SaveApp(App app)
        {
            // Tries an update first and inserts only when no row was changed.
            if (!AppDao.UpdateApp(app))
            {
                AppDao.InsertApp(app);
            }
        }

        #endregion
    }
}
