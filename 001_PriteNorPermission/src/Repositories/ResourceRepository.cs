using System.Collections;
using System.Collections.Generic;
using PriteNor.Data;

namespace PriteNor.Permission.Repositories
{
    public class ResourceRepository : MyBatisBase<ResourceRepository>, IResourceRepository
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Both base arguments name the same file, so the mapper settings and statements for this
        /// repository come from one configuration.
        /// </summary>
        public ResourceRepository()
            : base("Permission.config", "Permission.config")
        {
        }
        #endregion CONSTRUCTORS

        #region METHODS
        /// <summary>
        /// Executes the SQL and returns whether the resource exist or not.
        /// <para/>
        /// Usually, 'Name' and 'Resource' are passed as parameters
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public bool HasResource(IDictionary parameters)
        {
            // Any count above zero counts as holding the resource, so duplicate permission rows
            // still yield true; zero yields false.
            return Reader.QueryForObject<int>(GetStatementName("HasResource"), parameters) > 0;
        }
        #endregion METHODS
    }
}
