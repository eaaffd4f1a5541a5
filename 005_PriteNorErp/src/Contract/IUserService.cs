/*
 * Declares User operations: lookup by name, listing by a parameter dictionary, a name-and-password
 * login check, removal, and save.
 */
using System.Collections.Generic;
using PriteNor.Erp.Entity;
using System.Collections;

namespace PriteNor.Erp.Contract
{
    public interface IUserService
    {
        User GetUser(string name);

        IList<User> GetUsers(IDictionary parameters);

        bool Login(string name, string password);

        void RemoveUser(int id);

        void SaveUser(User user);
    }
}
