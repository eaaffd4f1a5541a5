/*
 * Serializable catalog model with a name, a description and its tables; the DisplayName, ReadOnly
 * and Browsable attributes set how a property grid labels, locks or hides each property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriteNor.Generator.Entity
{
    [Serializable()]
    public class Catalog
    {
        private string _description;

        private string _name;

        private IList<Table> _tables;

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

        /// <summary>
        /// Hidden from the property grid and null until assigned; SchemaService.GetCascadeCatalogs
        /// is where it gets filled.
        /// </summary>
        [Browsable(false)]
        public IList<Table> Tables
        {
            get
            {
                return this._tables;
            }
            set
            {
                this._tables = value;
            }
        }
    }
}
