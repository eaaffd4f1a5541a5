using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using PriteNor.Erp.Dao;
using PriteNor.Erp.Entity;
using PriteNor.Erp.Impl;
using PriteNor.Permission;
using PriteNor.Permission.Repositories;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PriteNor.Tests.Erp
{
    /// <summary>
    /// The ERP services against the MariaDB database that run.sh loads, wired as Web.config wires them.
    /// </summary>
    public class ErpServiceTests
    {
        private readonly AppService apps = new AppService { AppDao = new AppDao() };
        private readonly DeptService depts = new DeptService { DeptDao = new DeptDao() };
        private readonly MenuService menus = new MenuService { MenuDao = new MenuDao(), ResourceDao = new ResourceDao() };
        private readonly ResourceService resources = new ResourceService { ResourceDao = new ResourceDao() };
        private readonly RoleService roles = new RoleService { RoleDao = new RoleDao() };
        private readonly UserService users = new UserService { UserDao = new UserDao() };
        private readonly string unique = Guid.NewGuid().ToString("N").Substring(0, 8);

        private static Hashtable Page(string index, string size, string sortName, string sortType)
        {
            return new Hashtable { { "PageIndex", index }, { "PageSize", size }, { "SortName", sortName }, { "SortType", sortType } };
        }

        private static Hashtable All()
        {
            return Page("1", int.MaxValue.ToString(), "Id", "desc");
        }

        private Role NewRole(IList<string> codes, IList<string> userNames)
        {
            this.roles.SaveRole(new Role { Name = "role" + this.unique });
            var role = this.roles.GetRoles(All()).First(r => r.Name == "role" + this.unique);
            var all = this.resources.GetResources(All());
            this.roles.SaveRoleResources(role.Id, all.Where(r => codes.Contains(r.Code)).Select(r => r.Id).ToList());
            this.roles.SaveRoleUsers(role.Id, userNames);
            return role;
        }

        [Fact]
        public void AppsPageSortCountAndSave()
        {
            var before = (int)this.Count(p => this.apps.GetApps(p));
            foreach (var name in new[] { "b", "a", "c" })
            {
                this.apps.SaveApp(new App { Name = this.unique + name, Sequence = 5 });
            }
            var parameters = Page("1", "2", "Id", "desc");
            var page = this.apps.GetApps(parameters);
            Assert.Equal(before + 3, parameters["RowCount"]);
            Assert.Equal(new[] { this.unique + "c", this.unique + "a" }, page.Select(a => a.Name));
            Assert.Equal(this.unique + "b", this.apps.GetApps(Page("2", "2", "Id", "desc"))[0].Name);
            var byName = this.apps.GetApps(Page("1", "3", "Name", "asc")).Select(a => a.Name).ToList();
            Assert.Equal(byName.OrderBy(n => n, StringComparer.Ordinal), byName);

            var app = page[0];
            Assert.True(app.Created > DateTime.MinValue && app.Modified > DateTime.MinValue);
            app.Name = this.unique + "renamed";
            this.apps.SaveApp(app);
            Assert.Equal(this.unique + "renamed", this.apps.GetApps(Page("1", "1", "Id", "desc"))[0].Name);
            this.apps.RemoveApp(app.Id);
            Assert.Equal(before + 2, this.Count(p => this.apps.GetApps(p)));
        }

        private object Count(Action<Hashtable> list)
        {
            var parameters = All();
            list(parameters);
            return parameters["RowCount"];
        }

        [Fact]
        public void DeptTreeAndCascadingRemove()
        {
            this.depts.SaveDept(new Dept { ParentId = 1, Name = this.unique + "top" });
            var top = this.depts.GetDepts(new Hashtable()).Single(d => d.id == 1).children.Single(d => d.Name == this.unique + "top");
            this.depts.SaveDept(new Dept { ParentId = top.id, Name = this.unique + "mid" });
            var mid = this.depts.GetDepts(new Hashtable())[0].children.Single(d => d.id == top.id).children.Single();
            this.depts.SaveDept(new Dept { ParentId = mid.id, Name = this.unique + "low" });
            var low = this.depts.GetDepts(new Hashtable())[0].children.Single(d => d.id == top.id).children[0].children[0];
            Assert.Equal(this.unique + "low", low.text);

            this.depts.RemoveDept(top.id);
            Assert.DoesNotContain(this.depts.GetDepts(new Hashtable())[0].children, d => d.id == top.id);
            Assert.Null(this.depts.DeptDao.GetDept(mid.id));
            Assert.Null(this.depts.DeptDao.GetDept(low.id));
        }

        [Fact]
        public void MenusFilteredByUserCodesAndCascadingRemove()
        {
            var appId = 1000 + new Random().Next(100000);
            var userName = "menuuser" + this.unique;
            this.NewRole(new[] { "Erp.App.Index" }, new[] { userName });
            Func<int, string, string, int> add = (parentId, name, code) =>
            {
                this.menus.SaveMenu(new Menu { AppId = appId, ParentId = parentId, Name = name, ResourceCode = code });
                return this.menus.GetMenus(new Hashtable { { "AppId", appId } }).SelectMany(m => new[] { m }.Concat(m.children)).Single(m => m.Name == name).Id;
            };
            var kept = add(0, "kept", null);
            var held = add(kept, "held", "Erp.App.Index");
            add(kept, "notHeld", "Erp.User.Index");
            add(add(0, "noHeldChild", ""), "child", "Erp.User.Index");
            add(add(0, "notHeldParent", "Erp.User.Index"), "child2", "Erp.App.Index");
            add(0, "noChildren", null);

            Assert.Equal(4, this.menus.GetMenus(new Hashtable { { "AppId", appId } }).Count);
            var visible = this.menus.GetMenus(new Hashtable { { "AppId", appId }, { "UserName", userName } });
            Assert.Equal("kept", visible.Single().Name);
            Assert.Equal("held", visible[0].children.Single().Name);

            this.menus.RemoveMenu(kept);
            Assert.Null(this.menus.MenuDao.GetMenu(kept));
            Assert.Equal(new[] { "noHeldChild", "notHeldParent", "noChildren" }, this.menus.GetMenus(new Hashtable { { "AppId", appId } }).Select(m => m.Name));
            Assert.Null(this.menus.MenuDao.GetMenu(held));
        }

        [Fact]
        public void ResourcesByOptionalApp()
        {
            var all = this.Count(p => this.resources.GetResources(p));
            this.resources.SaveResource(new Resource { AppId = 77, Code = "Code" + this.unique, Name = "n" });
            var parameters = Page("1", "10", "Id", "asc");
            parameters["AppId"] = 77;
            var resource = this.resources.GetResources(parameters).Single(r => r.Code == "Code" + this.unique);
            Assert.All(this.resources.GetResources(parameters), r => Assert.Equal(77, r.AppId));
            Assert.Equal((int)all + 1, this.Count(p => this.resources.GetResources(p)));

            resource.Name = "renamed";
            this.resources.SaveResource(resource);
            Assert.Equal("renamed", this.resources.GetResources(parameters).Single(r => r.Id == resource.Id).Name);
            this.resources.RemoveResource(resource.Id);
            Assert.DoesNotContain(this.resources.GetResources(parameters), r => r.Id == resource.Id);
        }

        [Fact]
        public void RoleLinksReplacedAndRemovedWithRole()
        {
            var role = this.NewRole(new[] { "Erp.App.Index", "Erp.App.List" }, new[] { "a", "b" });
            Assert.Equal(2, this.roles.GetRoleResources(role.Id).Count);
            var codes = this.resources.GetResources(All()).Where(r => r.Code == "Erp.User.List").Select(r => r.Id).ToList();
            this.roles.SaveRoleResources(role.Id, codes);
            this.roles.SaveRoleUsers(role.Id, new[] { "c" });
            Assert.ThrowsAny<DbException>(() => this.roles.SaveRoleResources(role.Id, new[] { codes[0], codes[0] }));
            Assert.ThrowsAny<DbException>(() => this.roles.SaveRoleUsers(role.Id, new[] { new string('u', 101) }));
            Assert.Equal(codes, this.roles.GetRoleResources(role.Id).Select(r => r.ResourceId));
            Assert.Equal(new[] { "c" }, this.roles.GetRoleUsers(role.Id).Select(u => u.UserName));

            role.EndTime = new DateTime(2030, 1, 2);
            this.roles.SaveRole(role);
            Assert.Equal(role.EndTime, this.roles.GetRoles(All()).Single(r => r.Id == role.Id).EndTime);
            this.roles.RemoveRole(role.Id);
            Assert.DoesNotContain(this.roles.GetRoles(All()), r => r.Id == role.Id);
            Assert.Empty(this.roles.GetRoleResources(role.Id));
            Assert.Empty(this.roles.GetRoleUsers(role.Id));
        }

        [Fact]
        public void UsersLoginAndSave()
        {
            var before = (int)this.Count(p => this.users.GetUsers(p));
            this.users.SaveUser(new User { Name = "u" + this.unique, Password = "secret", DeptId = 1 });
            Assert.True(this.users.Login("u" + this.unique, "secret"));
            Assert.False(this.users.Login("u" + this.unique, "wrong"));
            Assert.False(this.users.Login("nobody" + this.unique, "secret"));
            var user = this.users.GetUser("u" + this.unique);
            Assert.Equal("Head Office", user.DeptName);
            Assert.Equal(before + 1, this.Count(p => this.users.GetUsers(p)));
            Assert.Equal("Head Office", this.users.GetUsers(All()).Single(u => u.Id == user.Id).DeptName);

            user.RealName = "Real";
            this.users.SaveUser(user);
            Assert.Equal("Real", this.users.GetUser(user.Name).RealName);
            this.users.RemoveUser(user.Id);
            Assert.Null(this.users.GetUser(user.Name));
        }

        [Fact]
        public void VerifyChecksTheUsersRoles()
        {
            var service = new AuthorizationService { ResourceRepository = new ResourceRepository() };
            Assert.True(service.Verify("admin", "Erp.User.List"));
            this.NewRole(new[] { "Erp.App.Index" }, new[] { "v" + this.unique });
            Assert.True(service.Verify("v" + this.unique, "Erp.App.Index"));
            Assert.False(service.Verify("v" + this.unique, "Erp.User.List"));
            Assert.False(service.Verify("nobody" + this.unique, "Erp.App.Index"));
        }
    }
}
