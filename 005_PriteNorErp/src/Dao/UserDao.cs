/*
 * Maps User records to named statements, reading through Reader and writing through Writer.
 * Lookups go by name, by filter dictionary or through an existence check that UserService uses for
 * login; update and remove report whether any row was affected.
 */
using IBatisNet.DataMapper;
using System.Collections;
using System.Collections.Generic;
using PriteNor.Data;
using PriteNor.Erp.Entity;

namespace PriteNor.Erp.Dao
{
    public class UserDao : MyBatisBase<UserDao>
    {
        public UserDao()
            : base("Erp.config", "Erp.config")
        {
        }

        public User GetUser(string name)
        {
            return this.Reader.QueryForObject<User>(this.GetStatementName("GetUser"), name);
        }
        public int GetUserCount(IDictionary parameters)
        {
            return this.Reader.QueryForObject<int>(this.GetStatementName("GetUserCount"), parameters);
        }

        public IList<User> GetUsers(IDictionary parameters)
        {
            return this.Reader.QueryForList<User>(this.GetStatementName("GetUsers"), parameters);
        }

        public bool HasUser(IDictionary parameters)
        {
            // The HasUser statement yields a count of matching rows, so any value above zero, such
            // as 1 for a single match on name and password, gives true.
            return this.Reader.QueryForObject<int>(this.GetStatementName("HasUser"), parameters) > 0;
        }

        public void InsertUser(User user)
        {
            this.Writer.Insert(this.GetStatementName("InsertUser"), user);
        }

        public bool RemoveUser(int id)
        {
            return this.Writer.Delete(this.GetStatementName("RemoveUser"), id) > 0;
        }

        public bool UpdateUser(User user)
        {
            return this.Writer.Update(this.GetStatementName("UpdateUser"), user) > 0;
        }
    }
}
