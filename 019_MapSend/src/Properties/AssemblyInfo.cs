using System.Runtime.CompilerServices;

// The program's tests (tests/MapSend.Tests) reach its internal classes (UDSAccess, Calculations,
// the resources).
[assembly: InternalsVisibleTo("MapSend.Tests")]
