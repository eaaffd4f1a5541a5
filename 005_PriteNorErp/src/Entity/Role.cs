using System;

namespace PriteNor.Erp.Entity
{
    /// <summary>
    /// 角色
    /// </summary>
    [Serializable]
    public class Role
    {
        #region Fields

        /// <summary>
        /// BeginTime and EndTime are nullable, so a role can leave either end open; Created and
        /// Modified are not.
        /// </summary>
        private DateTime? beginTime;
        private DateTime created;
        private string description;
        private DateTime? endTime;
        private int id;
        private DateTime modified;
        private string name;
        /// <summary>
        /// Sequence and State default to zero until assigned.
        /// </summary>
        private int sequence;
        private int state;

        #endregion

        #region Constructor

        #endregion

        #region Properties
		
        /// <summary>
        /// Set or Get BeginTime,
        /// </summary>
        public DateTime? BeginTime
        {
            // Null means no begin time was set.
            get { return beginTime; }
            set { beginTime = value; }
        }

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
        /// Set or Get EndTime,
        /// </summary>
        public DateTime? EndTime
        {
            // Null means no end time was set.
            get { return endTime; }
            set { endTime = value; }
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

        #endregion
    }
}
