/*
 * Exposes department reads and writes on top of a DeptDao assigned through its property. Removal
 * deletes a department and all its descendants depth-first inside one Writer transaction, and
 * saving tries an update first and inserts only when no row was updated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PriteNor.Erp.Entity;
using PriteNor.Erp.Dao;
using PriteNor.Erp.Contract;

namespace PriteNor.Erp.Impl
{
    public class DeptService :IDeptService
    {
        public DeptDao DeptDao { get; set; }
        #region IDeptService 成员
        public IList<Dept> GetDepts(IDictionary parameters)
        {
            return this.DeptDao.GetDepts(parameters);
        }

        public void RemoveDept(int id)
        {
            try
            {
                this.DeptDao.Writer.BeginTransaction();
                // If no department has this id, GetDept yields null, nothing is deleted and the
                // empty transaction still commits.
                this.RemoveCascadeDepts(this.DeptDao.GetDept(id));
                this.DeptDao.Writer.CommitTransaction();
            }
            catch (Exception)
            {
                // Rolling back undoes any child rows already deleted, so a failure partway through
                // the tree leaves it whole; the bare throw keeps the original stack trace.
                this.DeptDao.Writer.RollBackTransaction();
                throw;
            }
        }

        /// <summary>
        /// 递归删除部门下的级联部门
        /// </summary>
        public void RemoveCascadeDepts(Dept dept)
        {
            if (dept != null)
            {
                // Children are removed before their parent, so a chain A > B > C is deleted in the
                // order C, B, A.
                foreach (Dept childDept in dept.children)
                {
                    this.RemoveCascadeDepts(childDept);
                }
                this.DeptDao.RemoveDept(dept.id);
            }
        }

        public void SaveDept(Dept dept)
        {
            if (!this.DeptDao.UpdateDept(dept))
            {
                this.DeptDao.InsertDept(dept);
            }
        }
        #endregion
    }
}
