using System;

namespace PriteNor.Erp.Entity
{
    /// <summary>
    /// One row per role and resource pair. SaveRoleResources rebuilds the whole set for a role.
    /// </summary>
    [Serializable]
    public class RoleResource
    {
        public RoleResource()
        {
        }
        /// <summary>
        /// Gets or sets the value of resourceId.
        /// </summary>
        /// <value>The value of resourceId.</value>
        public int ResourceId { get; set; }

        /// <summary>
        /// Gets or sets the value of roleId.
        /// </summary>
        /// <value>The value of roleId.</value>
        public int RoleId { get; set; }
    }
}
