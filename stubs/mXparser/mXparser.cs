// Stand-in for the mXparser package (namespace org.mariuszgromada.math.mxparser), which the NuGet
// registry here does not serve. openButton.cs names the namespace with `using` and calls nothing in
// it, so the stand-in is the namespace alone.
namespace org.mariuszgromada.math.mxparser
{
}
