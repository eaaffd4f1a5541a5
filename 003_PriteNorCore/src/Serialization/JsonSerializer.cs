using System.Web.Script.Serialization;

namespace PriteNor.Core.Serialization
{
    /// <summary>
    /// JSON <see cref="ISerializer"/>
    /// </summary>
    public class JsonSerializer : JavaScriptSerializer, ISerializer
    {
        /// <summary>
        /// Deserialize the input string into the specific type provided.
        /// </summary>
        /// <typeparam name="T">Input Type</typeparam>
        /// <param name="input">Input string</param>
        /// <returns>Deserialized object</returns>
        T ISerializer.Deserialize<T>(string input)
        {
            // Resolves to the base JavaScriptSerializer generic method, not this explicit
            // interface member, so it does not recurse.
            return this.Deserialize<T>(input);
        }

        /// <summary>
        /// Serialize the object into a string.
        /// </summary>
        /// <param name="obj">Object to be serialized</param>
        /// <returns>Serialized string</returns>
        string ISerializer.Serialize(object obj)
        {
            // Same for Serialize: this calls the inherited JavaScriptSerializer method.
            return Serialize(obj);
        }

    }
}
