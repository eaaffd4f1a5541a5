/*
 * Exposes user lookup, listing, login and maintenance over a UserDao set through its property.
 * Listing stores the filtered total under RowCount in the caller's dictionary, and saving updates
 * first and inserts only when no row changed.
 */
using System.Collections;
using System.Collections.Generic;
using PriteNor.Erp.Entity;
using PriteNor.Erp.Dao;
using PriteNor.Erp.Contract;

namespace PriteNor.Erp.Impl
{
    public class UserService :IUserService
    {
        public UserDao UserDao { get; set; }

        #region IUserService 成员
        public User GetUser(string name)
        {
            return this.UserDao.GetUser(name);
        }

        public IList<User> GetUsers(IDictionary parameters)
        {
            parameters["RowCount"] = this.UserDao.GetUserCount(parameters);
            return this.UserDao.GetUsers(parameters);
        }

        public bool Login(string name, string password)
        {
            // Login succeeds when HasUser counts at least one row for this Name and Password pair,
            // and returns false otherwise.
            IDictionary parameters = new Hashtable
            { 
                {"Name",name},
                {"Password",password}
            };
            return this.UserDao.HasUser(parameters);
        }

        public void RemoveUser(int id)
        {
            this.UserDao.RemoveUser(id);
        }

        public void SaveUser(User user)
        {
            if (!this.UserDao.UpdateUser(user))
            {
                this.UserDao.InsertUser(user);
            }
        }
        #endregion
    }
}
