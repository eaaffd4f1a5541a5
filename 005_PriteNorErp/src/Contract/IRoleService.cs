/*
 * Declares Role listing, removal and save, plus reading and bulk-saving a role's links to
 * resources by id and users by name.
 */
using System.Collections.Generic;
using PriteNor.Erp.Entity;
using System.Collections;

namespace PriteNor.Erp.Contract
{
    public interface IRoleService
    {
        IList<Role> GetRoles(IDictionary parameters);

        IList<RoleResource> GetRoleResources(int roleId);

        IList<RoleUser> GetRoleUsers(int roleId);

        void RemoveRole(int id);

        void SaveRole(Role role);

        void SaveRoleResources(int roleId, IList<int> resourceIds);

        void SaveRoleUsers(int roleId, IList<string> userNames);
    }
}
