/*
 * Maps resource reads and writes to named statements resolved by the MyBatisBase parent, sending
 * queries through Reader and inserts, updates and deletes through Writer.
 */
using System.Collections;
using System.Collections.Generic;
using PriteNor.Data;
using PriteNor.Erp.Entity;
using PriteNor.Erp.Dao;

namespace PriteNor.Erp.Dao
{
	/// <summary>
	/// Summary description for ResourceDao.
	/// </summary>
    public class ResourceDao : MyBatisBase<ResourceDao>
	{
		#region Constructor (s) / Destructor

		/// <summary>
		/// Constructor
		/// </summary>
		public ResourceDao() : base("Erp.config", "Erp.config")
		{
		}

		#endregion
        #region Methods

        public IList<string> GetResourceCodes(string userName)
        {
            // Passes the user name as the only statement parameter and returns that user's
            // resource codes.
            return Reader.QueryForList<string>(GetStatementName("GetResourceCodes"), userName);
        }

        public int GetResourceCount(IDictionary parameters)
        {
            // Takes the same kind of filter dictionary as GetResources and returns a scalar count.
            return Reader.QueryForObject<int>(GetStatementName("GetResourceCount"), parameters);
        }

        public IList<Resource> GetResources(IDictionary parameters)
        {
            return Reader.QueryForList<Resource>(GetStatementName("GetResources"), parameters);
        }

        public void InsertResource(Resource resource)
        {
            Writer.Insert(GetStatementName("InsertResource"), resource);
        }

        public bool RemoveResource(int id)
        {
            // True only when the delete removed at least one row; zero rows gives false.
            return (Writer.Delete(GetStatementName("RemoveResource"), id) > 0);
        }

        public bool UpdateResource(Resource resource)
        {
            // True when one or more rows were updated; false when no row matched.
            return (Writer.Update(GetStatementName("UpdateResource"), resource) > 0);
        }

        #endregion
    }
}
