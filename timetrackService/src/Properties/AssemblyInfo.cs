using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Service.Tests")]
