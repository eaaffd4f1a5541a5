/*
 * Adds an AppId filter key to the paging hashtable.
 */
using System;
namespace PriteNor.Erp.Mvc.Models
{
    /// <summary>
    /// 资源分页查询条件对象 
    /// </summary>
    [Serializable]
    public class ResourcePagingParameters : PagingParameters
    {
        public int AppId
        {
            get { int id = 0;
                if (this.Contains("AppId"))
                {
                    // A missing key gives 0; the unboxing cast expects an int, which the setter
                    // stores.
                    id = (int)this["AppId"];
                }
                return id; }

            set { this["AppId"] = value; }
        }
    }

}
