namespace PriteNor.Core.Serialization
{
    /// <summary>
    /// Serializer interface
    /// </summary>
    public interface ISerializer
    {
        /// <summary>
        /// Deserialize the input string into the specific type provided.
        /// </summary>
        /// <typeparam name="T">Input Type</typeparam>
        /// <param name="input">Input string</param>
        /// <returns>Deserialized object</returns>
        T Deserialize<T>(string input);

        /// <summary>
        /// Serialize the object into a string.
        /// </summary>
        /// <param name="obj">Object to be serialized</param>
        /// <returns>Serialized string</returns>
        string Serialize(object obj);
    }
}
