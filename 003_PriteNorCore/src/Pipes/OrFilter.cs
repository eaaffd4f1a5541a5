namespace PriteNor.Core.Pipes
{
    public class OrFilter<T> : CompositeFilter<T>, IFilter<T>
    {
        override public bool DoFilter(T context)
        {
            // With no filters the result is false, as no filter matched.
            var result = false;
            foreach (var filter in Filters)
            {
                result = filter.DoFilter(context);
                if (result)
                    break;
            }
            return result;
        }
    }
}
