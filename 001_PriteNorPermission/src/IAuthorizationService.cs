using System;

namespace PriteNor.Permission
{
    /// <summary>
    /// Implementations answer only yes or no; a user with no matching permission simply gets false
    /// rather than an error.
    /// </summary>
    public interface IAuthorizationService
    {
        #region METHODS
        /// <summary>
        /// Verifies whether a given name has the given resource.
        /// </summary>
        /// <param name="name">User name</param>
        /// <param name="resource">Resource</param>
        /// <returns>true if the given name has the resource; otherwise yields false</returns>
        bool Verify(String name, String resource);

        #endregion METHODS
    }
}
