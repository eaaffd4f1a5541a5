/*
 * Declares Menu operations: listing by a parameter dictionary, removal by integer id, and save.
 */
using System.Collections.Generic;
using PriteNor.Erp.Entity;
using System.Collections;

namespace PriteNor.Erp.Contract
{
    public interface IMenuService
    {
        IList<Menu> GetMenus(IDictionary parameters);

        void RemoveMenu(int id);

        void SaveMenu(Menu menu);
    }
}
