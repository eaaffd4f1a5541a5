using System;
using System.Collections.Generic;
using System.Web;

namespace PriteNor.Erp.Mvc.Models
{
    /// <summary>
    /// 采用Grid.UI的扩展分页对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    public class PagingResult<T>
        where T : class
    {
        /// <summary>
        /// 所查询的结果集合
        /// </summary>
        public IList<T> rows { get; set; }

        /// <summary>
        /// 总行数
        /// </summary>
        public int total { get; set; }

    }

}
