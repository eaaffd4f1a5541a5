/*
 * Maps Menu records to named statements: GetMenu and GetMenus read through Reader, while insert,
 * update and remove go through Writer, whose transaction MenuService opens around cascading
 * removals. Update and remove return true when the affected-row count is above zero.
 */
using System.Collections;
using System.Collections.Generic;
using PriteNor.Data;
using PriteNor.Erp.Entity;
using IBatisNet.DataMapper;

namespace PriteNor.Erp.Dao
{
    public class MenuDao : MyBatisBase<MenuDao>
    {
        public MenuDao()
            : base("Erp.config", "Erp.config")
        {
        }

        public Menu GetMenu(int id)
        {
            // MenuService.RemoveCascadeMenus treats a null result as nothing to delete and
            // recurses into the children list of the Menu returned here.
            return this.Reader.QueryForObject<Menu>(this.GetStatementName("GetMenu"), id);
        }

        public IList<Menu> GetMenus(IDictionary parameters)
        {
            return this.Reader.QueryForList<Menu>(this.GetStatementName("GetMenus"), parameters);
        }

        public void InsertMenu(Menu menu)
        {
            this.Writer.Insert(this.GetStatementName("InsertMenu"), menu);
        }

        public bool RemoveMenu(int id)
        {
            return this.Writer.Delete(this.GetStatementName("RemoveMenu"), id) > 0;
        }

        public bool UpdateMenu(Menu menu)
        {
            return this.Writer.Update(this.GetStatementName("UpdateMenu"), menu) > 0;
        }

    }
}
