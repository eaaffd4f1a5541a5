/*
 * Manages roles and their links to resources and users through one RoleDao. Each multi-step write
 * opens a Writer transaction, commits after the last statement, and rolls back and rethrows on any
 * exception, so a role and its links change together or not at all. Link saves replace the whole
 * set for a role rather than merging into it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PriteNor.Erp.Entity;
using PriteNor.Erp.Contract;
using PriteNor.Erp.Dao;

namespace PriteNor.Erp.Impl
{
    public class RoleService :IRoleService
    {
        public RoleDao RoleDao { get; set; }

        #region IRoleService 成员
        public IList<Role> GetRoles(IDictionary parameters)
        {
            // Adds the filtered total under RowCount in the caller's dictionary before fetching
            // the list, the same pattern the user and resource services use.
            parameters["RowCount"] = this.RoleDao.GetRoleCount(parameters);
            return this.RoleDao.GetRoles(parameters);
        }

        public IList<RoleResource> GetRoleResources(int roleId)
        {
            return this.RoleDao.GetRoleResources(roleId);
        }

        public IList<RoleUser> GetRoleUsers(int roleId)
        {
            return this.RoleDao.GetRoleUsers(roleId);
        }

        public void RemoveRole(int id)
        {
            try
            {
                this.RoleDao.Writer.BeginTransaction();
                // The role row and both link sets are deleted together; a role with no links still
                // succeeds, because the bool results are not checked.
                this.RoleDao.RemoveRole(id);
                this.RoleDao.RemoveRoleResources(id);
                this.RoleDao.RemoveRoleUsers(id);
                this.RoleDao.Writer.CommitTransaction();
            }
            catch (Exception)
            {
                this.RoleDao.Writer.RollBackTransaction();
                throw;
            }
        }

        public void SaveRole(Role role)
        {
            if (!this.RoleDao.UpdateRole(role))
            {
                this.RoleDao.InsertRole(role);
            }
        }

        public void SaveRoleResources(int roleId, IList<int> resourceIds)
        {
            try
            {
                this.RoleDao.Writer.BeginTransaction();
                // Clearing first makes the list the complete new set: for a role linked to {1, 2}
                // and resourceIds {2, 3}, the result is {2, 3}, and a null or empty list leaves
                // the role with no resources.
                this.RoleDao.RemoveRoleResources(roleId);
                if (resourceIds != null && resourceIds.Count > 0)
                {
                    foreach (int resourceId in resourceIds)
                    {
                        RoleResource roleResource = new RoleResource
                        {
                            RoleId = roleId,
                            ResourceId = resourceId
                        };
                        this.RoleDao.InsertRoleResource(roleResource);
                    }
                }
                this.RoleDao.Writer.CommitTransaction();
            }
            catch (Exception)
            {
                this.RoleDao.Writer.RollBackTransaction();
                throw;
            }
        }

        public void SaveRoleUsers(int roleId, IList<string> userNames)
        {
            try
            {
                this.RoleDao.Writer.BeginTransaction();
                this.RoleDao.RemoveRoleUsers(roleId);
                // Follows the same replace-all rule as resources; a name appearing twice in the
                // list is inserted twice.
                if (userNames != null && userNames.Count > 0)
                {
                    foreach (string userName in userNames)
                    {
                        RoleUser roleUser = new RoleUser
                        {
                            RoleId = roleId,
                            UserName = userName
                        };
                        this.RoleDao.InsertRoleUser(roleUser);
                    }
                }
                this.RoleDao.Writer.CommitTransaction();
            }
            catch (Exception)
            {
                this.RoleDao.Writer.RollBackTransaction();
                throw;
            }
        }
        #endregion
    }
}
