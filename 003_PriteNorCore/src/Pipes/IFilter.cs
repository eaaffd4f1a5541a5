namespace PriteNor.Core.Pipes
{
    /// <summary>
    /// Each filter will execute the context from a pipe.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IFilter<T>
    {
        /// <summary>
        /// The execute method which will be implemented by all the filters.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        bool DoFilter(T context);
    }
}
