// Stand-in for FluentFilters, with only the members that PriteNor.Erp.Mvc calls: a global filter
// collection that is an MVC filter provider, where a filter can be excluded for a controller.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace FluentFilters
{
    /// <summary>
    /// Decides whether a request matches.
    /// </summary>
    public interface IFilterCriteria
    {
        bool Match(ControllerContext controllerContext, ActionDescriptor actionDescriptor);
    }

    /// <summary>
    /// Sets the criteria under which a filter does not run.
    /// </summary>
    public interface IFilterCriteriaBuilder
    {
        void Exclude(IFilterCriteria criteria);
    }

    /// <summary>
    /// The application's filters.
    /// </summary>
    public static class FluentFiltersBuider
    {
        public static readonly FluentFilterCollection Filters = new FluentFilterCollection();
    }

    /// <summary>
    /// Filters that run on every action but those their criteria exclude.
    /// </summary>
    public class FluentFilterCollection : IFilterProvider
    {
        private readonly IList<FilterItem> items = new List<FilterItem>();

        private class FilterItem : IFilterCriteriaBuilder
        {
            public object Filter;
            public IList<IFilterCriteria> Excluded = new List<IFilterCriteria>();

            public void Exclude(IFilterCriteria criteria)
            {
                this.Excluded.Add(criteria);
            }
        }

        public void Add<T>() where T : new()
        {
            this.Add(new T(), criteria => { });
        }

        public void Add(object filter, Action<IFilterCriteriaBuilder> criteria)
        {
            var item = new FilterItem { Filter = filter };
            criteria(item);
            this.items.Add(item);
        }

        public IEnumerable<Filter> GetFilters(ControllerContext controllerContext, ActionDescriptor actionDescriptor)
        {
            return this.items.Where(item => !item.Excluded.Any(criteria => criteria.Match(controllerContext, actionDescriptor)))
                .Select(item => new Filter(item.Filter, FilterScope.Global, null)).ToList();
        }
    }
}

namespace FluentFilters.Criteria
{
    /// <summary>
    /// Matches the actions of one controller, by name.
    /// </summary>
    public class ControllerFilterCriteria : IFilterCriteria
    {
        private readonly string controllerName;

        public ControllerFilterCriteria(string controllerName)
        {
            this.controllerName = controllerName;
        }

        public bool Match(ControllerContext controllerContext, ActionDescriptor actionDescriptor)
        {
            return string.Equals(actionDescriptor.ControllerDescriptor.ControllerName, this.controllerName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
