namespace PriteNor.Core.Pipes
{
    /// <summary>
    /// Pipe is what we call each separate filtering units.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class PipeBase<T>
    {
        /// <summary>
        /// Each pipe must accept one serieses of filtering.
        /// </summary>
        public IFilter<T> Filter { get; set; }

        /// <summary>
        /// Execute the filter according to the filter execution logic defined in the filter implementation.
        /// </summary>
        /// <returns></returns>
        public bool Execute(T context)
        {
            // Throws if Filter has not been set.
            return Filter.DoFilter(context);
        }
    }
}
