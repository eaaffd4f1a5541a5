using System.Collections;
using PriteNor.Permission.Repositories;

namespace PriteNor.Permission
{
    /// <summary>
    /// The "Name" and "Resource" keys built in Verify are the contract with the mapped statement.
    /// </summary>
    public class AuthorizationService : IAuthorizationService
    {
        #region PROPERTIES
        /// <summary>
        /// Gets/sets the IResourceRepository implmentation
        /// </summary>
        public IResourceRepository ResourceRepository { get; set; }
        #endregion PROPERTIES

        #region METHODS
        /// <summary>
        /// Verifies whether a given name has the given resource.
        /// </summary>
        /// <param name="name">User name</param>
        /// <param name="resource">Resource</param>
        /// <returns>true if the given name has the resource; otherwise yields false</returns>
        public bool Verify(string name, string resource)
        {
            //
            // Generate the permission arguments placeholder
            //
            var parameters = new Hashtable() { { "Name", name }, { "Resource", resource } };
            // ResourceRepository must be injected before Verify runs; it is never set here, so a
            // missing injection fails at this call.
            return ResourceRepository.HasResource(parameters);
        }

        #endregion METHODS

    }
}
