/*
 * Maps Dept records to named statements: GetDept and GetDepts read through Reader, while insert,
 * update and remove go through Writer, whose transaction DeptService opens around cascading
 * removals. Update and remove return true when the affected-row count is above zero.
 */
using System.Collections;
using System.Collections.Generic;
using PriteNor.Data;
using PriteNor.Erp.Entity;
using IBatisNet.DataMapper;

namespace PriteNor.Erp.Dao
{
    public class DeptDao : MyBatisBase<DeptDao>
    {
        public DeptDao()
            : base("Erp.config", "Erp.config")
        {
        }

        public Dept GetDept(int id)
        {
            // DeptService.RemoveCascadeDepts treats a null result as nothing to delete and
            // recurses into the children list of the Dept returned here.
            return this.Reader.QueryForObject<Dept>(this.GetStatementName("GetDept"), id);
        }

        public IList<Dept> GetDepts(IDictionary parameters)
        {
            return this.Reader.QueryForList<Dept>(this.GetStatementName("GetDepts"), parameters);
        }

        public void InsertDept(Dept dept)
        {
            this.Writer.Insert(this.GetStatementName("InsertDept"), dept);
        }

        public bool RemoveDept(int id)
        {
            return this.Writer.Delete(this.GetStatementName("RemoveDept"), id) > 0;
        }

        public bool UpdateDept(Dept dept)
        {
            return this.Writer.Update(this.GetStatementName("UpdateDept"), dept) > 0;
        }

    }
}
