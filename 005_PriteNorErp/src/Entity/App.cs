using System;
using System.Collections.Generic;

namespace PriteNor.Erp.Entity
{
    /// <summary>
    /// App Entity.
    /// </summary>
    [Serializable]
    public class App
    {
        #region Fields

        /// <summary>
        /// Created and Modified are non-nullable, so an App that was never loaded or stamped reads
        /// as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime created;
        private string description;
        private int id;
        private DateTime modified;
        private string name;
        /// <summary>
        /// Resources is not created here; it stays null until a caller or the data mapper assigns a
        /// list.
        /// </summary>
        private IList<Resource> resources;
        /// <summary>
        /// Sequence and State default to zero when not set; callers that sort or filter on them see
        /// zero for a new App.
        /// </summary>
        private int sequence;
        private int state;
        private string url;

        #endregion

        #region Constructor

        #endregion

        #region Properties
		
        /// <summary>
        /// Set or Get Created,
        /// </summary>
        public DateTime Created
        {
            get { return created; }
            set { created = value; }
        }

        /// <summary>
        /// Set or Get Description,
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Set or Get Id,
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Set or Get Modified,
        /// </summary>
        public DateTime Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        /// <summary>
        /// Set or Get Name,
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Set or Get Resources,
        /// </summary>
        public IList<Resource> Resources
        {
            // The getter returns the stored list itself, so changes made through it affect this
            // App.
            get { return resources; }
            set { resources = value; }
        }

        /// <summary>
        /// Set or Get Sequence,
        /// </summary>
        public int Sequence
        {
            get { return sequence; }
            set { sequence = value; }
        }

        /// <summary>
        /// Set or Get State,
        /// </summary>
        public int State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Set or Get Url,
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        #endregion
    }
}
