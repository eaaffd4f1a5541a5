/*
 * Serves menus on top of MenuDao and ResourceDao. When the query names a user, the list is trimmed
 * to entries whose resource codes appear among the codes returned for that user; removal deletes a
 * menu and its descendants inside one MenuDao Writer transaction, and saving updates first and
 * inserts only when no row changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PriteNor.Erp.Entity;
using PriteNor.Erp.Dao;
using PriteNor.Erp.Contract;

namespace PriteNor.Erp.Impl
{
    public class MenuService :IMenuService
    {
        public MenuDao MenuDao { get; set; }

        public ResourceDao ResourceDao { get; set; }

        #region IMenuService 成员
        public IList<Menu> GetMenus(IDictionary parameters)
        {
            IList<Menu> menus = this.MenuDao.GetMenus(parameters);
            // Without a UserName key the list is returned unfiltered; with one, only top-level
            // menus and their direct children are checked.
            if (parameters.Contains("UserName"))
            {
                IList<string> codes = this.ResourceDao.GetResourceCodes(parameters["UserName"].ToString());
                // Walking both lists from the end lets entries be removed without skipping the
                // next one. Example with codes {A}: a parent coded A whose children are coded A, B
                // and blank keeps A and the blank child; a blank-coded parent whose only children
                // are coded B loses them and is then dropped.
                for (int i = menus.Count - 1; i >= 0; i--)
                {
                    Menu parentMenu = menus[i];
                    if (string.IsNullOrWhiteSpace(parentMenu.ResourceCode) || codes.Contains(parentMenu.ResourceCode))
                    {
                        for (int j = parentMenu.children.Count - 1; j >= 0; j--)
                        {
                            Menu childMenu = parentMenu.children[j];
                            if (!string.IsNullOrWhiteSpace(childMenu.ResourceCode) && !codes.Contains(childMenu.ResourceCode))
                            {
                                parentMenu.children.Remove(childMenu);
                            }
                        }
                        // A permitted parent left with no children, including one that had none to
                        // begin with, is removed too.
                        if (parentMenu.children.Count == 0)
                        {
                            menus.Remove(parentMenu);
                        }
                    }
                    else
                    {
                        menus.Remove(parentMenu);
                    }
                }
            }
            return menus;
        }

        public void RemoveMenu(int id)
        {
            try
            {
                this.MenuDao.Writer.BeginTransaction();
                this.RemoveCascadeMenus(this.MenuDao.GetMenu(id));
                this.MenuDao.Writer.CommitTransaction();
            }
            catch (Exception)
            {
                this.MenuDao.Writer.RollBackTransaction();
                throw;
            }
        }

        /// <summary>
        /// 递归删除菜单下的级联菜单
        /// </summary>
        /// <param name="menu">父菜单</param>
        public void RemoveCascadeMenus(Menu menu)
        {
            if (menu != null)
            {
                foreach (Menu childMenu in menu.children)
                {
                    this.RemoveCascadeMenus(childMenu);
                }
                this.MenuDao.RemoveMenu(menu.Id);
            }
        }

        public void SaveMenu(Menu menu)
        {
            if (!this.MenuDao.UpdateMenu(menu))
            {
                this.MenuDao.InsertMenu(menu);
            }
        }
        #endregion
    }
}
