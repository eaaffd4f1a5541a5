/*
 * Passes resource calls through to ResourceDao; listing first stores the total count under
 * RowCount in the caller's dictionary, and saving updates before falling back to insert.
 */
using System.Collections;
using System.Collections.Generic;
using PriteNor.Erp.Entity;
using PriteNor.Erp.Dao;
using PriteNor.Erp.Contract;

namespace PriteNor.Erp.Impl
{
    public class ResourceService :IResourceService
    {
        public ResourceDao ResourceDao { get; set; }

        #region IResourceService 成员
        public IList<Resource> GetResources(IDictionary parameters)
        {
            // The count runs with the same filters before RowCount is added, and the caller reads
            // the total back from its own dictionary.
            parameters["RowCount"] = this.ResourceDao.GetResourceCount(parameters);
            return this.ResourceDao.GetResources(parameters);
        }

        public void RemoveResource(int id)
        {
            this.ResourceDao.RemoveResource(id);
        }

        public void SaveResource(Resource resource)
        {
            if (!this.ResourceDao.UpdateResource(resource))
            {
                this.ResourceDao.InsertResource(resource);
            }
        }
        #endregion
    }
}
