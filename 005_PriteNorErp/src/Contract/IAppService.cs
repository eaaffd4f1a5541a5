/*
 * Declares the app operations: listing by a parameter dictionary, removal by id, and save.
 */
using System.Collections.Generic;
using PriteNor.Erp.Entity;
using System.Collections;

namespace PriteNor.Erp.Contract
{
    public interface IAppService
    {
        IList<App> GetApps(IDictionary parameters);

        void RemoveApp(int id);

        void SaveApp(App app);
    }
}
