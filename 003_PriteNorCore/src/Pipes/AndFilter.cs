using System.Collections.Generic;

namespace PriteNor.Core.Pipes
{
    /// <summary>
    /// Abstraction for all the filters which accepts one or more filters of ctype IFilter<T>.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class CompositeFilter<T> : IFilter<T>
    {
        public abstract bool DoFilter(T context);
        /// <summary>
        /// Starts as an empty list; the setter accepts any list, including null, which would make
        /// DoFilter throw.
        /// </summary>
        private IList<IFilter<T>> filters = new List<IFilter<T>>();
        /// <summary>
        /// List of all the filters contained by the filter
        /// </summary>
        public IList<IFilter<T>> Filters
        {
            set
            {
                filters = value;
            }
            get
            {
                return filters;
            }
        }
    }

    public class AndFilter<T> : CompositeFilter<T>, IFilter<T>
    {
        override public bool DoFilter(T context)
        {
            // With no filters the result stays true.
            var result = true;
            foreach (var filter in Filters)
            {
                // Short-circuits: filters after the first false are not run, so their side effects
                // are skipped.
                result = filter.DoFilter(context);
                if (!result)
                    break;
            }
            return result;
        }
    }
}
