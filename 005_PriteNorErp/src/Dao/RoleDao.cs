/*
 * Runs the mapped statements for roles and for the two link tables that tie a role to resource ids
 * and to user names. Reads go through Reader and writes through Writer like the other DAOs; the
 * link calls take a role id, so RoleService can clear and refill every link of one role inside one
 * Writer transaction. Deletes and updates return true when the affected-row count is above zero.
 */
using System.Collections;
using System.Collections.Generic;
using PriteNor.Data;
using PriteNor.Erp.Entity;
using IBatisNet.DataMapper;

namespace PriteNor.Erp.Dao
{
    public class RoleDao : MyBatisBase<RoleDao>
    {
        public RoleDao()
            : base("Erp.config", "Erp.config")
        {
        }

        /// <summary>
        /// Takes the same filter dictionary as GetRoles; RoleService stores this count under
        /// RowCount before running the list query.
        /// </summary>
        public int GetRoleCount(IDictionary parameters)
        {
            return this.Reader.QueryForObject<int>(this.GetStatementName("GetRoleCount"), parameters);
        }

        public IList<Role> GetRoles(IDictionary parameters)
        {
            return this.Reader.QueryForList<Role>(this.GetStatementName("GetRoles"), parameters);
        }

        public IList<RoleResource> GetRoleResources(int roleId)
        {
            return this.Reader.QueryForList<RoleResource>(this.GetStatementName("GetRoleResources"), roleId);
        }

        public IList<RoleUser> GetRoleUsers(int roleId)
        {
            return this.Reader.QueryForList<RoleUser>(this.GetStatementName("GetRoleUsers"), roleId);
        }

        public void InsertRole(Role role)
        {
            this.Writer.Insert(this.GetStatementName("InsertRole"), role);
        }

        public void InsertRoleResource(RoleResource roleResource)
        {
            this.Writer.Insert(this.GetStatementName("InsertRoleResource"), roleResource);
        }

        public void InsertRoleUser(RoleUser roleUser)
        {
            this.Writer.Insert(this.GetStatementName("InsertRoleUser"), roleUser);
        }

        public bool RemoveRole(int id)
        {
            return this.Writer.Delete(this.GetStatementName("RemoveRole"), id) > 0;
        }

        public bool RemoveRoleResources(int roleId)
        {
            // Returns false when the role had no resource links, which is not an error, since
            // RoleService ignores the result.
            return this.Writer.Delete(this.GetStatementName("RemoveRoleResources"), roleId) > 0;
        }

        public bool RemoveRoleUsers(int roleId)
        {
            return this.Writer.Delete(this.GetStatementName("RemoveRoleUsers"), roleId) > 0;
        }

        public bool UpdateRole(Role role)
        {
            return this.Writer.Update(this.GetStatementName("UpdateRole"), role) > 0;
        }
    }
}
