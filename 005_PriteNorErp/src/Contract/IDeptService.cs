/*
 * Declares Dept operations: listing by a parameter dictionary, removal by integer id, and save.
 */
using System.Collections.Generic;
using PriteNor.Erp.Entity;
using System.Collections;

namespace PriteNor.Erp.Contract
{
    public interface IDeptService
    {
        IList<Dept> GetDepts(IDictionary parameters);

        void RemoveDept(int id);

        void SaveDept(Dept dept);
    }
}
