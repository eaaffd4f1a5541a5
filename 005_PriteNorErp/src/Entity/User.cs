using System;

namespace PriteNor.Erp.Entity
{
    /// <summary>
    /// Name is the key used by GetUser and by role links. Login matches Name and Password through
    /// the HasUser statement.
    /// </summary>
    [Serializable]
    public class User
    {
        /// <summary>
        /// Property bag with no validation. SaveUser tries an update first and inserts only when
        /// the update affects no row.
        /// </summary>
        public User()
        {
        }
        /// <summary>
        /// Gets or sets the value of created.
        /// </summary>
        /// <value>The value of created.</value>
        public DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the value of deptId.
        /// </summary>
        /// <value>The value of deptId.</value>
        public int DeptId { get; set; }

        /// <summary>
        /// Gets or sets the value of deptName.
        /// </summary>
        /// <value>The value of deptName.</value>
        public string DeptName { get; set; }

        /// <summary>
        /// Gets or sets the value of email.
        /// </summary>
        /// <value>The value of email.</value>
        public string Email { get; set; }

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
        /// Gets or sets the value of password.
        /// </summary>
        /// <value>The value of password.</value>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the value of realName.
        /// </summary>
        /// <value>The value of realName.</value>
        public string RealName { get; set; }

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
    }
}
