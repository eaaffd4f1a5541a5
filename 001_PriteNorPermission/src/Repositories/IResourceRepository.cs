using System.Collections;
using System.Collections.Generic;

namespace PriteNor.Permission.Repositories
{
    /// <summary>
    /// Callers pass a plain dictionary whose keys must match the parameter names used by the mapped
    /// statement, or the query binds nothing.
    /// </summary>
    public interface IResourceRepository
    {
        #region METHODS
        /// <summary>
        /// Executes the SQL and returns whether the resource exist or not.
        /// <para/>
        /// Usually, 'Name' and 'Resource' are passed as parameters
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        bool HasResource(IDictionary parameters);
        #endregion METHODS
    }
}
