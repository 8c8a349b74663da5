using System.Runtime.CompilerServices;

// The tests reach the preset serializer and handler, which the container builds but the assembly keeps internal.
[assembly: InternalsVisibleTo("CaptureDotNet.Tests")]
