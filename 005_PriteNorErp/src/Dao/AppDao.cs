/*
 * Wraps the mapped App statements behind typed calls, reading through Reader and writing through
 * Writer, with each statement found by key through GetStatementName. Update and remove turn the
 * affected-row count into a bool that is true when at least one row changed.
 */
using System.Collections;
using System.Collections.Generic;
using PriteNor.Data;
using PriteNor.Erp.Entity;
using IBatisNet.DataMapper;

namespace PriteNor.Erp.Dao
{
    public class AppDao : MyBatisBase<AppDao>
    {
        public AppDao()
            : base("Erp.config", "Erp.config")
        {
        }

        /// <summary>
        /// Takes the same filter dictionary as GetApps, so a caller can pair the total with the
        /// list it describes.
        /// </summary>
        public int GetAppCount(IDictionary parameters)
        {
            return this.Reader.QueryForObject<int>(this.GetStatementName("GetAppCount"), parameters);
        }

        public IList<App> GetApps(IDictionary parameters)
        {
            return this.Reader.QueryForList<App>(this.GetStatementName("GetApps"), parameters);
        }

        public void InsertApp(App app)
        {
            this.Writer.Insert(this.GetStatementName("InsertApp"), app);
        }

        public bool RemoveApp(int id)
        {
            return this.Writer.Delete(this.GetStatementName("RemoveApp"), id) > 0;
        }

        public bool UpdateApp(App app)
        {
            // False means zero rows were affected.
            return this.Writer.Update(this.GetStatementName("UpdateApp"), app) > 0;
        }
    }
}
