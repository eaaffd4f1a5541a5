using System;
using System.Collections.Generic;

namespace PriteNor.Erp.Entity
{
    /// <summary>
    /// The delete cascade and the tree output both depend on children. id is lowercase and is read
    /// as dept.id by the service.
    /// </summary>
    [Serializable]
    public class Dept
    {
        public Dept()
        {
        }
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
        public int id { get; set; }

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
        /// Must be a non-null list (empty for leaves), because RemoveCascadeDepts enumerates it
        /// without a null check.
        /// </summary>
        public IList<Dept> children { get; set; }
        /// <summary>
        /// Read-only mirror of Name with no setter, so it is never a separate stored value.
        /// </summary>
        public string text
        {
            get
            {
                return this.Name;
            }
        }
    }
}
