using System;
using System.Collections.Generic;
using PriteNor.Data;

namespace PriteNor.Erp.Entity
{
    /// <summary>
    /// A blank or whitespace ResourceCode makes the menu visible to every user in
    /// MenuService.GetMenus. Otherwise the user must hold that code.
    /// </summary>
    [Serializable]
    public class Menu
    {
        public Menu()
        {
        }
        /// <summary>
        /// Gets or sets the value of appId.
        /// </summary>
        /// <value>The value of appId.</value>
        public int AppId { get; set; }

        /// <summary>
        /// Gets or sets the value of created.
        /// </summary>
        /// <value>The value of created.</value>
        public DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the value of description.
        /// </summary>
        /// <value>The value of description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the value of id.
        /// </summary>
        /// <value>The value of id.</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the value of modified.
        /// </summary>
        /// <value>The value of modified.</value>
        public DateTime Modified { get; set; }

        /// <summary>
        /// Gets or sets the value of name.
        /// </summary>
        /// <value>The value of name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value of parentId.
        /// </summary>
        /// <value>The value of parentId.</value>
        public int ParentId { get; set; }

        /// <summary>
        /// Gets or sets the value of resourceCode.
        /// </summary>
        /// <value>The value of resourceCode.</value>
        public string ResourceCode { get; set; }

        /// <summary>
        /// Gets or sets the value of sequence.
        /// </summary>
        /// <value>The value of sequence.</value>
        public int Sequence { get; set; }

        /// <summary>
        /// Gets or sets the value of state.
        /// </summary>
        /// <value>The value of state.</value>
        public int State { get; set; }

        /// <summary>
        /// Gets or sets the value of url.
        /// </summary>
        /// <value>The value of url.</value>
        public string Url { get; set; }
        /// <summary>
        /// Must be non-null, because both the permission filter and the cascade delete enumerate it
        /// directly. The filter only looks one level down.
        /// </summary>
        public IList<Menu> children { get; set; }
    }
}
