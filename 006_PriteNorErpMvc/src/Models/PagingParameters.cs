/*
 * Carries paging and sorting as a Hashtable so it can go straight to the services as a parameter
 * dictionary. The lowercase properties rows, page, sort and order read and write the keys
 * PageSize, PageIndex, SortName and SortType. The constructor seeds them as page 1, size 20,
 * sorted by Id ascending.
 */
using System;
using System.Collections;


namespace PriteNor.Erp.Mvc.Models
{
    /// <summary>
    /// 分页查询条件对象 
    /// </summary>
    [Serializable]
    public class PagingParameters : Hashtable
    {
        public string rows
        {
            get
            {
                // Values are kept as strings; a getter throws if its key was set to null.
                return this["PageSize"].ToString();
            }

            set { this["PageSize"] = value; }
        }

        public string page
        {
            get
            {
                return this["PageIndex"].ToString();
            }

            set { this["PageIndex"] = value; }
        }

        public string sort
        {
            get
            {
                return this["SortName"].ToString();
            }

            set { this["SortName"] = value; }
        }

        public string order
        {
            get
            {
                return this["SortType"].ToString();
            }

            set { this["SortType"] = value; }
        }

        public PagingParameters()
        {
            this["PageIndex"] = "1";
            this["PageSize"] = "20";
            this["SortName"] = "Id";
            this["SortType"] = "asc";
        }
    }

}
