namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Indicates that the specified symbol was included solely as part of a source redirection.
    /// </summary>
    internal sealed class EmbeddedAttribute : global::System.Attribute
    {
        /// <summary>
        /// A marker attribute with no state.
        /// </summary>
        public EmbeddedAttribute()
        {
        }
    }
}
