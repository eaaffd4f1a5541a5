/*
 * Declares Resource operations: listing filtered by a parameter dictionary, removal by integer id,
 * and save.
 */
using System.Collections.Generic;
using PriteNor.Erp.Entity;
using System.Collections;

namespace PriteNor.Erp.Contract
{
    public interface IResourceService
    {
        IList<Resource> GetResources(IDictionary parameters);

        void RemoveResource(int id);

        void SaveResource(Resource resource);
    }
}
