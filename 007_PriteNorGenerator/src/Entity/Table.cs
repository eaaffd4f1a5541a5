/*
 * Serializable model of one database table: name, Pascal alias, description, timestamps and
 * columns. GeneratorService puts Alias in place of "Table" in output folder and file names, and
 * templates reach the table under the "table" key. CamelAlias is worked out from Alias on each
 * read.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using PriteNor.Core.Utilities;

namespace PriteNor.Generator.Entity
{
    [Serializable()]
    public class Table
    {
        private string _alias;
		
        /// <summary>
        /// Hidden from the grid and null until GetCascadeCatalogs assigns it; GenerateCode queries
        /// it for every selected table, so it must be filled before generation.
        /// </summary>
        private IList<Column> _columns;
		
        /// <summary>
        /// Not nullable, unlike Modified, so a missing creation date cannot be told apart from
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _created;
		
        private string _description;
		
        /// <summary>
        /// Null when the provider reports no modification date.
        /// </summary>
        private DateTime? _modified;
		
        private string _name;
		
        [DisplayName("别名")]
        public string Alias
        {
        	get
        	{
        		return this._alias;
    		}
    		set
    		{
        		this._alias = value;
			}
        }
		
        [DisplayName("Camel别名")]
        public string CamelAlias
        {
        	get
        	{
        		return this.Alias.ToCamel();
    		}
        }
		
        [Browsable(false)]
        public IList<Column> Columns
        {
        	get
        	{
        		return this._columns;
    		}
    		set
    		{
        		this._columns = value;
			}
        }
		
        [ReadOnly(true), DisplayName("创建时间")]
        public DateTime Created
        {
        	get
        	{
        		return this._created;
    		}
    		set
    		{
        		this._created = value;
			}
        }
		
        [DisplayName("描述")]
        public string Description
        {
        	get
        	{
        		return this._description;
    		}
    		set
    		{
        		this._description = value;
			}
        }
		
        [ReadOnly(true), DisplayName("修改时间")]
        public DateTime? Modified
        {
        	get
        	{
        		return this._modified;
    		}
    		set
    		{
        		this._modified = value;
			}
        }
		
        [ReadOnly(true), DisplayName("名称")]
        public string Name
        {
        	get
        	{
        		return this._name;
    		}
    		set
    		{
        		this._name = value;
			}
        }
    }
}
