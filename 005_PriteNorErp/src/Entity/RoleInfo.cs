/*
 * Bundles a Role with its linked resource ids and user names as one serializable object.
 */
using System;
using System.Collections.Generic;

namespace PriteNor.Erp.Entity
{
    [Serializable]
    public class RoleInfo
    {
        public RoleInfo()
        {
        }
        public Role Role { get; set; }

        public IList<int> ResourceIds { get; set; }
        public IList<String> UserNames { get; set; }
    }
}
