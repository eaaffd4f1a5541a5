using System;

namespace PriteNor.Erp.Entity
{
    /// <summary>
    /// Links a role to a user by name, so it matches User.Name rather than User.Id.
    /// </summary>
    [Serializable]
    public class RoleUser
    {
        public RoleUser()
        {
        }
        /// <summary>
        /// Gets or sets the value of roleId.
        /// </summary>
        /// <value>The value of roleId.</value>
        public int RoleId { get; set; }

        /// <summary>
        /// Gets or sets the value of userName.
        /// </summary>
        /// <value>The value of userName.</value>
        public string UserName { get; set; }
    }
}
