/*
 * Serializable model of one database column as SchemaService reads it: name, provider type,
 * length, nullability, default, ordinal position and key flags, plus an Alias for templates to
 * use. CamelAlias has no field and is worked out from Alias on every read, so it follows later
 * changes to Alias. The attributes set how a property grid labels each property and which ones it
 * locks.
 */
using System;
using System.ComponentModel;
using PriteNor.Core.Utilities;

namespace PriteNor.Generator.Entity
{
    [Serializable()]
    public class Column
    {
        /// <summary>
        /// SchemaService fills this with the Pascal form of the column name; templates read it, and
        /// DescriptionDicts lookups are keyed by it.
        /// </summary>
        private string _alias;

        private string _description;
		
        private string _defaultValue;
		
        /// <summary>
        /// True when the column name is listed among this table's foreign key columns;
        /// GeneratorService drops such columns from pColumns and puts them in keys.
        /// </summary>
        private bool _foreign;
		
        /// <summary>
        /// Nullable because the provider gives no maximum character length for columns that are not
        /// character types.
        /// </summary>
        private long? _length;
		
        private string _name;
		
        private bool _nullable;
		
        /// <summary>
        /// True for every column of the primary key, so a composite key marks several columns,
        /// while GeneratorService's pKey takes only the first.
        /// </summary>
        private bool _primary;
		
        /// <summary>
        /// Ordinal position in the table; GeneratorService sorts pColumns by this value.
        /// </summary>
        private long _sequence;
		
        /// <summary>
        /// Provider type name, possibly renamed through SchemaService.TypeDicts; empty when no
        /// provider type matches the column's native type code.
        /// </summary>
        private string _type;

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
                // Worked out on each read through ToCamel rather than stored.
                return this.Alias.ToCamel();
            }
        }
		
        [DisplayName("默认值")]
        public string DefaultValue
        {
            get
            {
                return this._defaultValue;
            }
            set
            {
                this._defaultValue = value;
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
		
        [DisplayName("是否外键")]
        public bool Foreign
        {
            get
            {
                return this._foreign;
            }
            set
            {
                this._foreign = value;
            }
        }
		
        [ReadOnly(true), DisplayName("长度")]
        public long? Length
        {
            get
            {
                return this._length;
            }
            set
            {
                this._length = value;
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
		
        [DisplayName("可空")]
        public bool Nullable
        {
            get
            {
                return this._nullable;
            }
            set
            {
                this._nullable = value;
            }
        }
		
        [ReadOnly(true), DisplayName("是否主键")]
        public bool Primary
        {
            get
            {
                return this._primary;
            }
            set
            {
                this._primary = value;
            }
        }
		
        [DisplayName("次序")]
        public long Sequence
        {
            get
            {
                return this._sequence;
            }
            set
            {
                this._sequence = value;
            }
        }
		
        [ReadOnly(true), DisplayName("类型")]
        public string Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
    }
}
